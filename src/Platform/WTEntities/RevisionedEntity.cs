using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    /// <summary>
    /// An entity under revision control: whether it is tracked, and its current revision state.
    /// </summary>
    public interface IRevisionedEntity
    {
        bool IsRCTracked { get; }
        RevisionStates RCState { get; }
        event EventHandler<bool> IsRCTrackedChanged;
        event EventHandler<RevisionStates> RevisionStateChanged;
    }

    /// <summary>
    /// Base of the entities whose revisions are kept in an RC table (RCParts, RCTools, RCToolLists,
    /// RCNCFolders, RCNCObjectsFiles). Each revision row holds the entity's key in
    /// <see cref="RevisionEntityFieldName"/>, a Revision number and the state it changed to
    /// (ChangeToState, an RCStates.ID). The state is changed by the external RC program
    /// (<see cref="WTRCChangeAppLauncher"/>), so the entity only reads it.
    /// </summary>
    public abstract class RevisionedEntity : WTEntity, IRevisionedEntity
    {
        private RevisionStates? _RCState;

        protected RevisionedEntity(WTDataProvider _wtdp = null, long activeNr = 0) : base(_wtdp, activeNr) { }

        /// <summary>
        /// Whether revisions of this entity are tracked. Types with a setting of their own
        /// (AppSettings.TrackParts, ...) override it; the others are always tracked.
        /// </summary>
        public virtual bool IsRCTracked => true;

        /// <summary>Column of the revisions table holding the key of the entity.</summary>
        public abstract string RevisionEntityFieldName { get; }

        public abstract string RevisionEntityName { get; }

        public abstract string RevisionEntityDescription { get; }

        public abstract string RevisionsTableName { get; }

        public abstract RevisionBase GetRevisionInstance(WTDataProvider wtdp = null, int nr = 0);

        /// <summary>Whether entities contained in this one still need revisions of their own.</summary>
        public abstract bool HasCascaded();

        /// <summary>Command listing the contained entities with their last revision and state.</summary>
        public abstract DbCommand GetCascadedCommand();

        public event EventHandler<bool> IsRCTrackedChanged;

        protected void OnIsRCTrackedChanged(bool isRCTracked)
        {
            IsRCTrackedChanged?.Invoke(this, isRCTracked);
        }

        /// <summary>
        /// Raises the tracking change whenever the AppSettings property of that name changes. The
        /// handler holds this entity only weakly and removes itself once the entity is gone, so
        /// the settings singleton does not keep constructed entities alive.
        /// </summary>
        protected void FollowTrackingSetting(string settingName)
        {
            var weakSelf = new WeakReference<RevisionedEntity>(this);
            System.ComponentModel.PropertyChangedEventHandler handler = null;
            handler = (_, args) =>
            {
                if (!weakSelf.TryGetTarget(out RevisionedEntity self))
                    AppSettings.GetInstance().PropertyChanged -= handler;
                else if (args.PropertyName == settingName)
                    self.OnIsRCTrackedChanged(self.IsRCTracked);
            };
            AppSettings.GetInstance().PropertyChanged += handler;
        }

        public event EventHandler<RevisionStates> RevisionStateChanged;

        /// <summary>
        /// State of the last revision, read once and again whenever the entity's data is filled.
        /// </summary>
        public RevisionStates RCState => _RCState ?? (_RCState = GetLastRevisionState()).Value;

        /// <summary>
        /// Lock and Archive are the states a warning is shown for before the entity is used.
        /// </summary>
        public bool RequiresRCWarning => IsRCTracked && (RCState == RevisionStates.Lock || RCState == RevisionStates.Archive);

        public override IWTDataBound FillData(bool beQuiet = false)
        {
            IWTDataBound result = base.FillData(beQuiet);
            RevisionStates state = GetLastRevisionState();
            if (_RCState != state)
            {
                _RCState = state;
                RevisionStateChanged?.Invoke(this, state);
            }
            return result;
        }

        /// <summary>
        /// The state the last revision changed to; Edit while the entity has no revision yet.
        /// </summary>
        public RevisionStates GetLastRevisionState()
        {
            object state = WTDP.ExecuteScalar(
                $"SELECT TOP 1 ChangeToState FROM {RevisionsTableName} WHERE {RevisionEntityFieldName}=@keyValue ORDER BY Revision DESC;",
                new[] { "@keyValue" }, new[] { GetKeyValue() });
            return state == null || state is DBNull ? RevisionStates.Edit : (RevisionStates)Convert.ToInt32(state);
        }

        /// <summary>Name of the state in RCStates; empty for an unknown state.</summary>
        public static string GetRevisionStateName(RevisionStates revisionState)
        {
            return RCStates.RCStateNames.TryGetValue((int)revisionState, out string name) ? name ?? "" : "";
        }

        public string GetLastRevisionStateName() => GetRevisionStateName(GetLastRevisionState());

        /// <summary>First letter of the state name, upper-cased; empty for an unknown state.</summary>
        public string GetLastRevisionStateAbbreviation()
        {
            string name = GetLastRevisionStateName();
            return name.Length > 0 ? name.Substring(0, 1).ToUpperInvariant() : "";
        }

        /// <summary>
        /// Reads rows with the columns Nr, RCState, RCStateName and Version (the last revision) into
        /// a dictionary keyed by Nr; a later row with the same Nr replaces an earlier one.
        /// </summary>
        public static Dictionary<int, (short? RCState, short? Revision, string RCStateName)> GetTuplesFromRCInfoDataTable(DataTable dt)
        {
            var result = new Dictionary<int, (short? RCState, short? Revision, string RCStateName)>();
            using (dt)
            {
                foreach (DataRow dr in dt.Rows)
                    result[dr.FValue<int>("Nr")] = (dr.FValue<short?>("RCState"), dr.FValue<short?>("Version"), dr.FValue<string>("RCStateName"));
            }
            return result;
        }
    }
}
