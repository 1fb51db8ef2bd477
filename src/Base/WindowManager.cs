/*
 * Keeps window descriptors keyed by window handle, so registering a handle that is already present
 * replaces the earlier descriptor. Lookups by handle, title or class type throw
 * WTItemNotFoundException instead of returning null or an empty list.
 */
using System;
using System.Collections.Generic;

namespace GalviDex.Base
{
    public class WindowManager : Dictionary<IntPtr, WindowDescriptor>
    {
        //Add in dictionary
        public void Register(WindowDescriptor wd)
        {
            this[wd.hwnd] = wd;
        }

        //Remove from dictionary
        public void Unregister(WindowDescriptor wd)
        {
            // Removes by handle, so whatever descriptor holds that hwnd is dropped, even if it is
            // a different object.
            Remove(wd.hwnd);
        }

        public WindowDescriptor GetByHWND(IntPtr _hwnd)
        {
            if (ContainsKey(_hwnd))
            {
                return this[_hwnd];
            }
            throw new WTItemNotFoundException($"WindowDescriptor is not found for hwnd={_hwnd}");
        }

        /// <summary>
        /// Scans all descriptors with an exact, case-sensitive title match; several windows can
        /// share a title, hence the list.
        /// </summary>
        public List<WindowDescriptor> GetByWindowTitle(string windowTitle)
        {
            var l = new List<WindowDescriptor>();
            foreach (var wd in Values)
            {
                if (wd.WindowTitle == windowTitle)
                {
                    l.Add(wd);
                }
            }
            if (l.Count == 0)
            {
                throw new WTItemNotFoundException($"WindowDescriptor is not found for WindowTitle='{windowTitle}'");
            }
            return l;
        }

        /// <summary>
        /// Matches the exact Type only; descriptors of derived window classes are not returned.
        /// </summary>
        public List<WindowDescriptor> GetByWindowClassType(Type type)
        {
            var l = new List<WindowDescriptor>();
            foreach (var wd in Values)
            {
                if (wd.WindowClassType == type)
                {
                    l.Add(wd);
                }
            }
            if (l.Count == 0)
            {
                throw new WTItemNotFoundException($"WindowDescriptor is not found for WindowClassType='{type}'");
            }
            return l;
        }
    }
}
