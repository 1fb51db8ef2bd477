using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.WTEntities;

namespace GalviDex.Platform.Controls.Search
{
    /// <summary>
    /// A control that can be docked in a <see cref="DataSelectionControl"/> to allow
    /// filtering objects by the currently active (loaded in the calling form) entity 
    /// </summary>
    /// <remarks>Intended for use as IDataSelector</remarks>
    public partial class ActiveEntitySelectionControl : UserControl, 
        IPluginControl, IDataSelector<KeyValuePair<string, object>>
    {
        /// <summary>
        /// Per-instance sequence number, with the first instance getting 0. It only feeds ToString,
        /// so log lines can tell several controls of the same type apart.
        /// </summary>
        static int idCounter = 0;
        private int id = idCounter++; 
        protected AppUserSelectableCheckBox chkAll;

        // for debugging:
        public override string ToString()
        {
            return String.Format("{0}:{1}({2})", GetType().Name, Name, id);
        }

        /// <summary>
        /// The name to use for the external value returned under various conditions
        /// </summary>
        /// <remarks>Overridden in derived classes</remarks>
        protected virtual string ReturnedKeyName => null;

        /// <summary>
        /// An overridable function that will retrieve the active entity at the time of search
        /// </summary>
        protected virtual Func<object> activeEntityFunc => () => null;
        
        /// <summary>
        /// Returns null to indicate that no object filtering by the returned identifier
        /// should take place, i.e., all objects are to be returned.
        /// 
        /// The only condition under which this implementation is reached is when the 
        /// check box is left in the unchecked state.
        /// </summary>
        /// <remarks>Same implementation for all derived classes. Not overridable</remarks>
        protected Func<object> allEntitiesFunc => () => null;

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region IDataSelector members

        public event EventHandler<ValueEventArgs<KeyValuePair<string, object>>> DataChanged;
        private void OnDataChanged(bool limitByActiveQ)
        {
            log.Trace($"{this}: raising DataChanged({ReturnedKeyName}={limitByActiveQ}->{(limitByActiveQ ? "activeEntityFunc" : "allEntitiesFunc")})");
            // The value handed out is the delegate, not the key. The consumer invokes it at search
            // time, so a later change of the active entity is picked up without a new event. When
            // unchecked, allEntitiesFunc is sent, and its null means no filter.
            DataChanged?.Invoke(this, new ValueEventArgs<KeyValuePair<string, object>>(new KeyValuePair<string, object>(ReturnedKeyName, limitByActiveQ ? activeEntityFunc : allEntitiesFunc)));
        }

        public event EventHandler EndDataInit;
        private void DataInitEnded()
        {
            EndDataInit?.Invoke(this, EventArgs.Empty);
        }

        #endregion IDataSelector members

        public ActiveEntitySelectionControl()
        {
            InitializeComponent();
            chkAll.AppUserSelectionOperationsEnabled = false;
            // The designer leaves the box checked. Unchecking it here, before the handler below is
            // attached, means construction raises no DataChanged and the control starts
            // unfiltered.
            chkAll.Checked = false; // no initial limitation
            chkAll.CheckedChanged += (sender, _) => OnDataChanged(((CheckBox)sender).Checked);
            // HandleCreated fires again if the handle is recreated, so EndDataInit can be raised
            // more than once.
            HandleCreated += (_, __) => DataInitEnded();
        }

        public void SetData(object value)
        {
            // Values that are not bool are ignored. CheckedChanged, and so DataChanged, only fires
            // when the value differs from the current state.
            if (value is bool)
            {
                var limitSearchByActiveQ = (bool)value;
                chkAll.Checked = limitSearchByActiveQ;
            }
        }

    }

    #region Implementations

    public class ActivePartSelectionControl : ActiveEntitySelectionControl
    {
        public ActivePartSelectionControl()
        {
            Name = nameof(ActivePartSelectionControl);
            chkAll.Text = "Active component";
        }
        protected override string ReturnedKeyName => "PartId";
        /// <summary>
        /// ReturnedKeyName and activeEntityFunc are read when the event is raised, not in the base
        /// constructor, so these overrides always take effect.
        /// </summary>
        protected override Func<object> activeEntityFunc => () => ActiveEntity<Part>.KeyValue;
    }

    public class ActiveToolSelectionControl : ActiveEntitySelectionControl
    {
        public ActiveToolSelectionControl()
        {
            Name = nameof(ActiveToolSelectionControl);
            chkAll.Text = "Active tool";
        }
        protected override string ReturnedKeyName => "ToolNr";
        protected override Func<object> activeEntityFunc => () => ActiveEntity<Tool>.KeyValue;
    }

    public class ActiveListSelectionControl : ActiveEntitySelectionControl
    {
        public ActiveListSelectionControl()
        {
            Name = nameof(ActiveListSelectionControl);
            chkAll.Text = "Active tool list";
        }
        protected override string ReturnedKeyName => "ListNr";
        protected override Func<object> activeEntityFunc => () => ActiveEntity<ToolList>.KeyValue;
    }

    public class ActiveNCFolderSelectionControl : ActiveEntitySelectionControl
    {
        public ActiveNCFolderSelectionControl()
        {
            Name = nameof(ActiveNCFolderSelectionControl);
            chkAll.Text = "Active NCFolder";
        }
        protected override string ReturnedKeyName => "NCFolderNr";
        protected override Func<object> activeEntityFunc => () => ActiveEntity<NCFolder>.KeyValue;
    }

    #endregion
}
