/*
 * Abstract base for named entities keyed by Nr, declared with an empty table name. Rem, ParentId,
 * FKColumnName and IsReferenced have neutral defaults that subclasses may override, while
 * subclasses must supply GetPossibleParents.
 */
using System.Data;
using System.Windows.Forms;

using GalviDex.Base;
using static GalviDex.Base.WTDataBoundMetaDescriptor;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("", KeyName = "Nr")]
    [EntityContext(EntityContext.Class)]
    public abstract class ClassBase : WTAutoNrEntity
    {
        // constructor of derived classes must call base constructor ClassBase(...) to get given database
        protected ClassBase() : base() { }

        protected ClassBase(WTDataProvider _wtdp = null, long _activeNr = 0) : base(_wtdp, _activeNr) { }

        #region data fields - public

        private string _Name = null;
        [DBFieldString]
        public string Name { get => _Name; set => SetField(ref _Name, value); }

        /// <summary>
        /// The default getter returns an empty string and the setter discards the value, so a class
        /// that does not override Rem stores no remark.
        /// </summary>
        public virtual string Rem { get => ""; set { } }

        #endregion

        #region props - public

        public virtual int ParentId { get; set; }
        public virtual string FKColumnName { get => null; }

        #endregion

        public override string ToString() => base.ToString() + $", Name='{Name}'";

        public virtual bool IsReferenced() => false;

        public abstract DataTable GetPossibleParents();

        /// <summary>
        /// Reads only Name from the row.
        /// </summary>
        public override void FillDataFromSource(DataRow dr)
        {
            Name = WTDataProvider.GetFieldValue<string>(dr, nameof(Name));
        }
    }
}
