using System;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Controls.Search
{
    /// <summary>
    /// Instantiate and use when you need to invoke the group tree form as part of
    /// selecting (or reloading) data.
    /// 
    /// A tiny utility class to work with <see cref="IGroupSelectorForm"/>.
    /// </summary>
    public class GroupSelector : IDataSelector
    {
        private int? groupId;
        private readonly Group group;
        private readonly bool enableGroupSelectionOnAnyLevel;
        private static readonly TempSettings gTS = TempSettings.GetInstance();

        /// <summary>
        /// Sets initial group selection for the group tree form to manage
        /// </summary>
        /// <param name="groupIdOrEntity">Initial node, or null for "all nodes"</param>
        public GroupSelector(object groupIdOrEntity, bool enableGroupSelectionOnAnyLevel)
        {
            Group group;
            // A Group keeps both the entity, for the form, and its ID. Anything else goes through
            // "as int?": a boxed int is kept, while any other type or null gives null, i.e. all
            // nodes.
            if (null != (group = groupIdOrEntity as Group))
            {
                this.group = group;
                groupId = group.ID;
            }
            else
            { 
                groupId = groupIdOrEntity as int?;
            }
            this.enableGroupSelectionOnAnyLevel = enableGroupSelectionOnAnyLevel;
        }

        /// <summary>
        /// </summary>
        /// <param name="openFormForParentGroupIfNoSubgroups">If the initial
        /// group is a leaf, controls whether to bring up the form for the parent level with the leaf node selected first
        /// or return the leaf id directly.</param>
        public void SelectGroup(bool openFormForParentGroupIfNoSubgroups = false)
        {
            var hasSubroups = Group.HasSubgroups(groupId);
            // For a leaf the tree opens at its parent, read from the GroupID field. That branch
            // casts groupId, so groupId must hold a value there.
            var parentGroupId = hasSubroups ? groupId : new Group(null, (int)groupId).GetFieldAsScalar<int?>("GroupID");

            if (hasSubroups || openFormForParentGroupIfNoSubgroups)
            {
                gTS.ActiveGroupTreeID = parentGroupId;

                IGroupSelectorForm form = WTTechApplication.WTFormLocator.GetGroupSelectorForm(enableGroupSelectionOnAnyLevel); 
                // Removing first keeps a reused form instance from calling this selector twice.
                // Removing a handler that was never added does nothing.
                form.DataChanged -= OnGroupSelectedInGroupTreeForm; // not necessary, but failsafe in case GetGroupSelectorForm returns the singleton instance
                form.DataChanged += OnGroupSelectedInGroupTreeForm;
                if (group != null)
                {
                    form.LoadData(group);
                }

                form.Form.ShowAndBringToFront();
            }
            else
                ReturnResult(groupId.HasValue? groupId : null); // result
        }

        private void OnGroupSelectedInGroupTreeForm(object sender, SearchValueEventArgs<object> e)
        {
            ReturnResult(e.Value);
        }

        public event EventHandler<SearchValueEventArgs<object>> DataChanged;

        private void ReturnResult(object _groupId)
        {
            // Stored before raising so handlers already see the new id. The cast requires an int
            // or null.
            gTS.ActiveGroupTreeID = (int?)_groupId;
            DataChanged?.Invoke(this, new SearchValueEventArgs<object>(_groupId));
        }
    }
}
