/*
 * Defines the bindable model for one RoleActionAccounts row and a list type that also gathers
 * condition strings. The list keeps its conditions apart from its items, so changing one leaves
 * the other intact.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using GalviDex.Base.UI.Results;

namespace GalviDex.Models.DataModels
{
    public class RoleActionAccountDataModel : BaseDataModel
    {
        #region Table

        public override string TableName
        {
            get { return "RoleActionAccounts"; }
        }

        public override Message TableNameMessage => null;

        #endregion // Table

        #region Fields

        private int _actionTypeId;
        private int _userRoleId;
        private int _accountIdFrom;
        private int _accountIdTo;
        private string _caption;
        private int _actionTypeColor;

        public int ActionTypeId
        {
            get => _actionTypeId;
            set => SetField(ref _actionTypeId, value);
        }

        public int UserRoleId
        {
            get => _userRoleId;
            set => SetField(ref _userRoleId, value);
        }

        public int AccountIdFrom
        {
            get => _accountIdFrom;
            set => SetField(ref _accountIdFrom, value);
        }

        public int AccountIdTo
        {
            get => _accountIdTo;
            set => SetField(ref _accountIdTo, value);
        }

        public string Caption
        {
            get => _caption;
            set => SetField(ref _caption, value);
        }

        public int ActionTypeColor
        {
            get => _actionTypeColor;
            set => SetField(ref _actionTypeColor, value);
        }

        #endregion // Fields
    }

    /// <summary>
    /// Items are RoleActionAccountModel objects; HasEntries tests them, while Conditions is a
    /// separate list.
    /// </summary>
    public class RoleActionAccountListDataModel : List<RoleActionAccountModel>
    {
        #region Fields

        /// <summary>
        /// Created at construction and never replaced, so the getter always returns this same live
        /// list, which callers can edit directly.
        /// </summary>
        protected List<string> _conditions = new List<string>();

        public List<string> Conditions
        {
            get { return _conditions; }
        }

        /// <summary>
        /// Any condition containing "%%" is dropped silently, e.g. "Name LIKE '%%'" is skipped
        /// while "Name LIKE '%a%'" is kept; a null argument throws when Contains is called, and
        /// duplicates are added again.
        /// </summary>
        public void ConditionAdd(string condition)
        {
            if (!condition.Contains("%%"))
            {
                _conditions.Add(condition);
            }
        }

        public bool HasEntries()
        {
            return Count > 0;
        }
        #endregion // Fields
    }
}
