using GalviDex.Base;
using GalviDex.Models.DataModels;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Business
{
    /// <summary>
    /// Instance front for static per-type stores. Every RegistryWrapper reads and writes the same
    /// values, one slot per entity type. Null means nothing is active or selected.
    /// </summary>
    public class RegistryWrapper
    {
        #region ActiveEntities
        /// <summary>
        /// The ID of the action which is currently being worked on.
        /// </summary>
        public int? ActiveActionID
        {
            // Active and selected entities live in separate stores, so a type can hold different
            // IDs in each.
            get => ActiveEntity<Action>.KeyValue;
            set => ActiveEntity<Action>.KeyValue = value;
        }

        /// <summary>
        /// The ID of the actionType which is currently being worked on.
        /// </summary>
        public int? ActiveActionTypeID
        {
            get => ActiveEntity<ActionType>.KeyValue;
            set => ActiveEntity<ActionType>.KeyValue = value;
        }

        /// <summary>
        /// The ID of the Commission which is currently being worked on.
        /// </summary>
        public int? ActiveCommissionID
        {
            get => ActiveEntity<Commission>.KeyValue;
            set => ActiveEntity<Commission>.KeyValue = value;
        }

        /// <summary>
        /// The ID of the part which is currently being worked on.
        /// </summary>
        public int? ActivePartID
        {
            get => ActiveEntity<Part>.KeyValue;
            set => ActiveEntity<Part>.KeyValue = value;
        }

        /// <summary>
        /// The ID of the Authorisation which is currently being worked on.
        /// </summary>
        public int? ActiveRoleActionAccountID
        {
            get => ActiveEntity<RoleActionAccount>.KeyValue;
            set => ActiveEntity<RoleActionAccount>.KeyValue = value;
        }

        /// <summary>
        /// The ID of the JobMaster which is currently being worked on.
        /// </summary>
        public int? ActiveJobMasterID
        {
            get => ActiveEntity<JobMaster>.KeyValue;
            set => ActiveEntity<JobMaster>.KeyValue = value;
        }
        #endregion

        #region SelectedEntites
        /// <summary>
        /// The ID of the Account which is currently selected in the account list.
        /// </summary>
        public int? SelectedAccountID
        {
            // Setting this changes the value seen by every other RegistryWrapper instance.
            get => SelectedEntity<Account>.KeyValue;
            set => SelectedEntity<Account>.KeyValue = value;
        }

        /// <summary>
        /// The ID of the addressType which is currently selected in the addressType list.
        /// </summary>
        public int? SelectedAddressTypeID
        {
            get => SelectedEntity<AddressType>.KeyValue;
            set => SelectedEntity<AddressType>.KeyValue = value;
        } 
        #endregion
    }
}
