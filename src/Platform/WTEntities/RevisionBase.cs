using System;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// One row of a revisions table (RCParts, RCTools, ...): the revision number of an entity, the
    /// state it changed from and to, and when. Derived classes add the column that holds the
    /// entity's key and copy it from the entity.
    /// </summary>
    [DBTable("", ID_NAME, KeyName = ID_NAME)]
    public abstract class RevisionBase : WTEntity
    {
        [DBFieldLong(Autonumber = true, Copyable = false)]
        public long ID
        {
            get => _Nr;
            set => SetField(ref _Nr, value);
        }

        private int _Revision;
        [DBFieldInt]
        public int Revision { get => _Revision; set => SetField(ref _Revision, value); }

        private int _ChangeToState;
        [DBFieldInt]
        public int ChangeToState { get => _ChangeToState; set => SetField(ref _ChangeToState, value); }

        private int _ChangeFromState;
        [DBFieldInt]
        public int ChangeFromState { get => _ChangeFromState; set => SetField(ref _ChangeFromState, value); }

        private DateTime? _ChangeDate;
        [DBFieldDateTime(DefaultValue = null)]
        public DateTime? ChangeDate { get => _ChangeDate; set => SetField(ref _ChangeDate, value); }

        protected RevisionBase(WTDataProvider wtdp = null, int nr = 0) : base(wtdp, nr) { }

        /// <summary>Copies the key (and other identifying values) of the revised entity.</summary>
        public abstract void FillValuesFromEntity(WTDataBound entity);
    }
}
