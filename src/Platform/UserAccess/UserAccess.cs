using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UserAccess;
using GalviDex.Base.UI;
using GalviDex.Base.UI.Search;
using GalviDex.Business.Interfaces;
using GalviDex.Platform.WTEntities;

// Provides enabling and disabling control elements from other elements depending on various entity properties and states

namespace GalviDex.Platform.UserAccess
{
    #region Control Text Accessors
    /// <summary>
    /// Compares with ordinal string equality, so a null text and a null sample count as equal,
    /// while case or culture differences do not.
    /// </summary>
    public class ControlTextEquals : ControlTextCompare
    {
        public ControlTextEquals(Control ctrl, string sampleText)
            : base(ctrl, ctrlText => string.Equals(ctrlText, sampleText))
        { }
    }

    /// <summary>
    /// A text made only of spaces still counts as non-empty here; ControlTextNotEmptyOrWhitespace
    /// treats it as empty.
    /// </summary>
    public class ControlTextNotEmpty : ControlTextCompare
    {
        public ControlTextNotEmpty(Control ctrl)
            : base(ctrl, ctrlText => !string.IsNullOrEmpty(ctrlText))
        { }
    }

    public class ControlTextNotEmptyOrWhitespace : ControlTextCompare
    {
        public ControlTextNotEmptyOrWhitespace(Control ctrl)
            : base(ctrl, ctrlText => !string.IsNullOrWhiteSpace(ctrlText))
        { }
    }
    #endregion
    
    /// <summary>
    /// Class providing access (control elements' enabling/disabling) based on entity related properties of the ToolList entity
    /// </summary>
    public class ToolListMachine : AccessProviderBase
    {
        /// <summary>
        /// The base allows nothing, so a ToolListMachine used directly denies access whenever the
        /// tool list has a machine.
        /// </summary>
        protected virtual bool TargetPropAllows(Machine m) => false;

        protected virtual string TargetPropName => null;

        /// <summary>
        /// A null tool list always denies access, while a tool list without a machine always allows
        /// it, whatever the machine property would say.
        /// </summary>
        protected bool IsAllowedByTargetProp(ToolList toolList) => toolList != null && (toolList.Machine == null || TargetPropAllows(toolList.Machine));

        /// <summary>
        /// The base constructor only subscribes and sets no initial state, so each sealed variant
        /// has to evaluate the current entity itself once its overrides are in place.
        /// </summary>
        public ToolListMachine(IWTDataBoundContainer entityContainer)
        {
            // Handlers attached to earlier tool lists and machines are never detached, so an old
            // entity that changes later can still overwrite IsAllowed.
            entityContainer.CurrentEntityChanged += (_, args) =>
            {
                var toolList = args.WTDB as ToolList;
                IsAllowed = IsAllowedByTargetProp(toolList);
                if (toolList != null)
                    toolList.MachineChanged += (tl, newMachine) =>
                    {
                        IsAllowed = IsAllowedByTargetProp(toolList);
                        if (newMachine != null)
                            newMachine.PropertyChanged += (sender, ea) => { if(ea.PropertyName == TargetPropName) IsAllowed = TargetPropAllows(newMachine); };
                    };
            };
        }
    }

    // variants of ToolListMachine class depending on the ToolList.Machine properties
    #region
    public sealed class ToolListMachineShowFS : ToolListMachine
    {
        /// <summary>
        /// Evaluates the entity already shown, because CurrentEntityChanged only fires for later
        /// changes.
        /// </summary>
        public ToolListMachineShowFS(IWTDataBoundContainer entityContainer) : base(entityContainer)
        {
            IsAllowed = IsAllowedByTargetProp(entityContainer.CurrentEntity as ToolList);
        }

        protected override bool TargetPropAllows(Machine m) => m.ShowFS;
        protected override string TargetPropName => nameof(Machine.ShowFS);
    }

    public sealed class ToolListMachineTRelation : ToolListMachine
    {
        public ToolListMachineTRelation(IWTDataBoundContainer entityContainer) : base(entityContainer)
        {
            IsAllowed = IsAllowedByTargetProp(entityContainer.CurrentEntity as ToolList);
        }

        /// <summary>
        /// Access is granted only when TRelation is false, which is the reverse of
        /// ToolListMachineShowFS.
        /// </summary>
        protected override bool TargetPropAllows(Machine m) => m.TRelation == false;
        protected override string TargetPropName => nameof(Machine.TRelation);
    }
    #endregion

    /// <summary>
    /// None of the classes below are entity-specific, so they can be used with any entity
    /// </summary>

    // access to entity element depending on whether the entity is related to revision control 
    public sealed class CurrentEntityIsRCTracked : AccessProviderBase
    {
        /// <summary>
        /// Only an explicit true counts, so an entity that is missing or untracked denies access.
        /// </summary>
        private static bool IsAllowedByRCTracked(IRevisionedEntity entity) => entity != null && entity.IsRCTracked == true;

        public CurrentEntityIsRCTracked(IWTDataBoundContainer entityContainer)
        {
            entityContainer.CurrentEntityChanged += (_, args) =>
            {
                var rcEnt = args.WTDB as IRevisionedEntity;
                IsAllowed = IsAllowedByRCTracked(rcEnt);
                if (rcEnt != null)
                    rcEnt.IsRCTrackedChanged += (o, isRCTracked) => { IsAllowed = isRCTracked; };
            };

            // Runs after the subscription so that the entity already shown is covered as well.
            IsAllowed = IsAllowedByRCTracked(entityContainer.CurrentEntity as IRevisionedEntity);
        }
    }

    // access to entity element depending on whether the entity is revisioned 
    public sealed class CurrentEntityIsRevisioned : AccessProviderBase
    {
        public CurrentEntityIsRevisioned(IWTDataBoundContainer entityContainer)
        {
            // Only the type of the entity matters here; a non-revisioned entity or null denies
            // access.
            entityContainer.CurrentEntityChanged += (_, args) => { IsAllowed = args.WTDB is IRevisionedEntity; };
            IsAllowed = entityContainer.CurrentEntity is IRevisionedEntity;
        }
    }

    // access to entity element depending on the tool limit check status;
    // optional entityForm parameter used to observe entity state changes and update access status based on that
    public sealed class ToolLimitCompactCheck : AccessProviderBase
    {
        /// <summary>
        /// Reads a static flag on Tool, so every instance sees the same limit state.
        /// </summary>
        private static bool IsAllowedByToolLimit => !Tool.ToolLimitReached;

        public ToolLimitCompactCheck(IWTDataBoundContainer entityForm = null)
        {
            IsAllowed = IsAllowedByToolLimit;

            if (entityForm != null)
            {
                // Without a form, access is computed once and never refreshed, even when the tool
                // limit changes.
                entityForm.CurrentEntityChanged += (sender, args) =>
                {
                    // A null entity leaves the previous access state in place instead of
                    // recomputing it.
                    if (args.WTDB == null)
                        return;

                    IsAllowed = IsAllowedByToolLimit;
                    // New, added or modified rows are allowed even when the limit has been
                    // reached; only unchanged or deleted rows depend on the limit.
                    args.WTDB.StateChanged += (_, newEntityState) => IsAllowed = !newEntityState.IsOneOf(DataRowState.Unchanged, DataRowState.Deleted) || IsAllowedByToolLimit;
                };
            }
        }
    }

    // access to entity element depending on whether an item is selected in some provided combobox
    public sealed class WTComboBoxSelection : AccessProviderBase
    {
        private readonly WTComboBox Cbo;

        private bool GetIsItemSelected() => Cbo.IsItemSelected;

        public WTComboBoxSelection(WTComboBox cbo)
        {
            Cbo = cbo;
            IsAllowed = GetIsItemSelected();
            // Relies on SelectedIndexChanged; a selection change that does not raise this event
            // leaves the state stale.
            Cbo.SelectedIndexChanged += (_, __) => IsAllowed = GetIsItemSelected();
        }
    }

    // access to entity element depending on whether there are some rows in the provided datagridview
    public sealed class DataGridViewHasRows : AccessProviderBase
    {
        private readonly DataGridView Dgv;

        private bool DgvHasRows() => Dgv.Rows.Count > 0;

        public DataGridViewHasRows(DataGridView dgv)
        {
            Dgv = dgv;
            IsAllowed = DgvHasRows();
            // Added and removed rows raise CollectionChanged, so the state follows the grid both
            // when it is filled and when it is cleared.
            Dgv.Rows.CollectionChanged += (_, args) => IsAllowed = DgvHasRows();
        }
    }

    // access to entity element depending on whether an entity currently displayed
    // in some entity form is referenced by some other entity with some field with the foreign key;
    // parameters: inTable - referencing table name; byField - the name of the field in inTable containing a foreign key
    public sealed class EntityIsNotReferenced : AccessProviderBase
    {
        /// <summary>
        /// The key must convert to a 64-bit integer; a key that cannot be converted throws instead
        /// of denying access.
        /// </summary>
        private static bool IsEntityReferenced(WTDataBound entity, string inTable, string byField)
        {
            return entity != null && entity.WTDP.HasReferences(inTable, byField, Convert.ToInt64(entity.GetKeyValue()));
        }

        public EntityIsNotReferenced(IWTDataBoundContainer entityForm, string inTable, string byField)
        {
            // A null entity counts as not referenced, so access is allowed while nothing is shown.
            entityForm.CurrentEntityChanged += (_, args) => IsAllowed = !IsEntityReferenced(args.WTDB, inTable, byField);
            IsAllowed = !IsEntityReferenced(entityForm.CurrentEntity, inTable, byField);
        }
    }

    // access to entity form element depending on whether the current entity is owned by some owner specified with IsAllowedByOwner
    public abstract class CurrentEntityOwner : AccessProviderBase
    {
        protected abstract bool IsAllowedByOwner(IOwned entity);

        protected CurrentEntityOwner(WTEntityForm entityForm)
        {
            // The double cast lets an entity type that does not implement IOwned compile, but such
            // an entity throws an InvalidCastException at run time; null passes through unchanged.
            entityForm.CurrentEntityChanged += (_, args) => IsAllowed = IsAllowedByOwner((IOwned)(object)args.WTDB);

            // Update access when the database data changes
            EntityChangeObserver.DataChanged += (context, sender, id, mode, state) =>
            {
                // Only owner data changes trigger a recheck; other contexts are ignored.
                if (context == EntityContext.Owner)
                    IsAllowed = IsAllowedByOwner((IOwned)(object)entityForm.CurrentEntity);
            };

            IsAllowed = IsAllowedByOwner((IOwned)(object)entityForm.CurrentEntity);
        }
    }

    // provides enabling or disabling of entity form element if its entity ownership is master (i.e. ownership won't be copied)
    public sealed class CurrentEntityIsMasterOwned : CurrentEntityOwner
    {
        /// <summary>
        /// The master owner number is read again on every check, so a change to the user settings
        /// applies at the next event.
        /// </summary>
        protected override bool IsAllowedByOwner(IOwned entity) 
            => entity != null && entity.OwnerNr == AppUserSettings.GetInstance().MasterOwnerNr;

        public CurrentEntityIsMasterOwned(WTEntityForm entityForm) : base(entityForm) { }
    }

    // provides enabling or disabling of entity form element if its entity ownership is user (i.e. ownership will be copied)
    public sealed class CurrentEntityIsUserOwned : CurrentEntityOwner
    {
        /// <summary>
        /// Any positive owner number counts as user ownership; zero and negative values do not.
        /// </summary>
        protected override bool IsAllowedByOwner(IOwned entity) => entity != null && entity.OwnerNr > 0;

        public CurrentEntityIsUserOwned(WTEntityForm entityForm) : base(entityForm) { }
    }

    // provides enabling or disabling of entity form element based on the specified App setting
    public sealed class AppSetting : AccessProviderBase
    {
        /// <summary>
        /// One settings instance is shared by all AppSetting providers.
        /// </summary>
        private static readonly AppSettings appSettings = GalviDex.Base.AppSettings.GetInstance(null);
        private readonly string SettingName;
        /// <summary>
        /// A missing setting reads as false, so access is denied by default.
        /// </summary>
        private bool GetSettingValue() => appSettings.GetSetting(SettingName, false);

        public AppSetting(string settingName)
        {
            SettingName = settingName;
            IsAllowed = GetSettingValue();
            // The handler is never removed, so the shared settings object keeps every provider
            // alive.
            appSettings.PropertyChanged += AppSettingsOnPropertyChanged;
        }

        private void AppSettingsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SettingName)
            {
                IsAllowed = GetSettingValue();
            }
        }
    }

    // provides enabling or disabling of entity form element based on entity form's current entity not null test
    public sealed class CurrentEntityNotNull : AccessProviderBase
    {
        public CurrentEntityNotNull(IWTDataBoundContainer entityContainer)
        {
            entityContainer.CurrentEntityChanged += (_, args) => IsAllowed = args.WTDB != null;
            IsAllowed = entityContainer.CurrentEntity != null;
        }
    }

    // provides enabling or disabling of entity form element based on model's current data model not null test
    public sealed class CurrentDataModelNotNull : AccessProviderBase
    {
        public CurrentDataModelNotNull(IEntityModel entityModel)
        {
            // Uses the sender rather than CurrentDataModel, so this depends on the model raising
            // the event with itself as the sender.
            entityModel.DataModelChanged += (sender, args) => IsAllowed = sender != null;
            IsAllowed = entityModel.CurrentDataModel != null;
        }
    }

    // provides enabling or disabling of entity form element based on entity revision state and provided revision state test function
    public sealed class EntityRevisionState : AccessProviderBase
    {
        private readonly Func<RevisionStates, bool> AllowByRevisionFunc; // function to test whether to allow access based on a tested revision state

        /// <summary>
        /// Null denies access; a non-revisioned entity or an untracked one always allows it; only
        /// tracked entities are passed to the supplied test.
        /// </summary>
        private bool IsAllowedbyRCState(WTDataBound entity)
        {
            if (entity == null) return false;
            var ent = entity as IRevisionedEntity;
            if (ent == null) return true;
            return ent.IsRCTracked == false || IsAllowedbyRevisionState(ent.RCState);
        }

        private bool IsAllowedbyRevisionState(RevisionStates rcState) => AllowByRevisionFunc(rcState);

        public EntityRevisionState(IWTDataBoundContainer entityForm, Func<RevisionStates, bool> allowByRevisionFunc)
        {
            AllowByRevisionFunc = allowByRevisionFunc;

            IsAllowed = IsAllowedbyRCState(entityForm.CurrentEntity);
            entityForm.CurrentEntityChanged += (sender, args) =>
            {
                IsAllowed = IsAllowedbyRCState(args.WTDB);
                if (args.WTDB is IRevisionedEntity revEnt)
                {
                    revEnt.IsRCTrackedChanged += (o, isRCTracked) => { IsAllowed = IsAllowedbyRCState(o as WTDataBound); };
                    // The revision state handler is attached only when the entity is already
                    // tracked at selection; tracking that starts later does not subscribe it.
                    if (revEnt.IsRCTracked)
                        revEnt.RevisionStateChanged += (o, rcState) => { IsAllowed = IsAllowedbyRevisionState(rcState); };
                    }
            };
        }
    }

    // provides enabling or disabling of entity form element depending on whether wt plus is enabled
    public sealed class WTPlusAccessProvider : AccessProviderBase
    {
        /// <summary>
        /// Follows only changes to the WTPlus property; other settings changes leave access
        /// unchanged.
        /// </summary>
        public WTPlusAccessProvider()
        {
            var appSettings = AppSettings.GetInstance(null);
            appSettings.PropertyChanged += ((sender, args) => { if (args.PropertyName == nameof(AppSettings.WTPlus)) IsAllowed = appSettings.WTPlus; });
            IsAllowed = appSettings.WTPlus;
        }
    }
}
