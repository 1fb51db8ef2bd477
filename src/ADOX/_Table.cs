/*
 * A COM interop interface through which managed code hands a catalog object to a table.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADOX
{
    /// <summary>
    /// The Guid binds this interface to its COM counterpart, and the dual flag allows calls through
    /// either the vtable or IDispatch.
    /// </summary>
    [ComImport, Guid("00000610-0000-0010-8000-00AA006D2EA4"), DefaultMember("Columns")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _Table
    {
        /// <summary>
        /// The method has no managed body; the runtime forwards the call to COM and marshals the
        /// catalog as an interface pointer, with dispatch ID 8 for late-bound calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [DispId(8)]
        void let_ParentCatalog([In, MarshalAs(UnmanagedType.Interface)] Catalog ppvObject);
    }
}
