using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Controls.Search
{
    /// <summary>
    /// A control that can be docked in a <see cref="DataSelectionControl"/> to allow
    /// filtering tools and parts by library/catalog
    /// </summary>
    /// <remarks>Intended for use as IDataSelector</remarks>
    public partial class CatalogFilterControl : UserControl, IPluginControl, IDataSelector<KeyValuePair<string, object>>
    {
        /// <summary>
        /// <para>All criteria created by this class and assigned to the criteria set are
        /// assigned to the CboCatalogs control whose criterion is exposed here.
        /// 
        /// The scalar value (int or long) taken on when the user selects "All" from the
        /// CatalogsComboBox is ignored for the calling application, i.e., no object filter 
        /// is applied.
        /// </para>
        /// </summary>
        public readonly DGVSelectionCriteriaSet Criteria;

        /// <summary>
        /// Ignore the ToolPartsCatalog right for this control, i.e.,
        /// also show other catalogs - useful for development tools
        /// </summary>
        public bool IgnoreToolPartsCatalogRight;

        public bool IsAllCatalogsVisible
        {
            get { return chkAllCatalogs.Visible; }
            set
            {
                // Hiding the checkbox forces it unchecked; otherwise OnDataChanged would keep
                // sending null with no visible way to change it. The combo is then right-aligned
                // with a 3 px gap, e.g. Left 0, Width 282 and combo width 196 give 83.
                if (!value)
                {
                    chkAllCatalogs.Checked = false;
                    cboCatalogs.Left = Left + Width - cboCatalogs.Width - 3;
                }
                chkAllCatalogs.Visible = value;
            }
        }

        /// <summary>
        /// This hides Control.Enabled rather than overriding it, so the reset to 0 only runs when
        /// the property is set through a CatalogFilterControl reference.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // reset the selection when disabled
                if (!value)
                {
                    OwnerNrValue = 0;
                }
                base.Enabled = value;
            }
        }

        private readonly WTDataProvider WTDP = DrabeRel.WTDP;

        private static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public CatalogFilterControl()
        {
            InitializeComponent();
            cboCatalogs.SelPropertyName = "";
            chkAllCatalogs.SelPropertyName = "";

            // - Create criteria
            // Use a dedicated criteria set to keep cascaded filtering form overriding our settings!
            Criteria = new DGVSelectionCriteriaSet(false);

            // - Initialize criteria
            InitializeCriteria();

            // Event handler for criteria changes
            Criteria.FilterChanged +=
                (_, __) => OnDataChanged();

            // LoadData attaches the checkbox handler only if the checkbox reports visible at this
            // point. Calling the handler once copies the current checked state into the
            // criterion's All flag.
            LoadData();

            // Load data must precede the settings below, which act as final
            HandleCreated += (_, __) =>
            {
                // Everything here runs after LoadData and overrides it. The combo and the
                // criterion are both set to 0 before visibility and Enabled are decided by the
                // user right, and disabling sets 0 once more.
                OwnerNrValue = 0; // all libraries
                chkAllCatalogs.Checked = false;
                ((IntValueCriterion)Criteria["OwnerNr"]).Set(OwnerNrValue);
                bool hasRightForToolPartsCatalog = WTTechApplication.appUser.GetRight("ToolPartsCatalog");
                log.Info($"Current user {WTTechApplication.appUser} is {(hasRightForToolPartsCatalog? "" : "NOT ")}allowed for ToolPartsCatalog selection");
                if (IgnoreToolPartsCatalogRight)
                    log.Info($"Configured to ignore ToolPartsCatalog right");
                bool showSelectionControls = IgnoreToolPartsCatalogRight || hasRightForToolPartsCatalog;
                log.Info((showSelectionControls ? "Enabling" : "Disabling") + " catalog selection");
                IsAllCatalogsVisible = showSelectionControls;
                Enabled = showSelectionControls;
                // Raised last so listeners see the final selection and enabled state.
                DataInitEnded();
            };
        }


        private void InitializeCriteria()
        {
            // use the cbo's criterion instead

            cboCatalogs.Criterion = Criteria.AddCriterion(new IntValueCriterion("OwnerNr"), true);
            cboCatalogs.MasterCheckBox = chkAllCatalogs;
        }

        public void LoadData()
        {
            cboCatalogs.LoadData(WTDP);

            if (IsAllCatalogsVisible)
            {
                // Event handler for cbo Controls 
                chkAllCatalogs.CheckedChanged += ChkAllCatalogsOnCheckedChanged;
                // initialize criterion with IsAll-code
                ChkAllCatalogsOnCheckedChanged(chkAllCatalogs, EventArgs.Empty);
            }
        }

        /// <summary>
        /// External values are ignored; the catalog comes only from the combo and the checkbox.
        /// </summary>
        public void SetData(object value)
        {
        }

        private void ChkAllCatalogsOnCheckedChanged(object sender, EventArgs eventArgs)
        {
            ((cboCatalogs.Criterion) as Criterion).All = ((CheckBox) sender).Checked;
        }

        public void RestoreUserSelectableControls()
        {
            cboCatalogs.RestoreAppUserSelection();
            chkAllCatalogs.RestoreAppUserSelection();
        }

        private object OwnerNrValue
        {
            get { return cboCatalogs.SelectedValue; }
            set { cboCatalogs.SelectedValue = value; }
        }

        #region IDataSelector members

        public event EventHandler<ValueEventArgs<KeyValuePair<string, object>>> DataChanged;
        private void OnDataChanged()
        {
            // Null when "All libraries" is checked, meaning no owner filter. Otherwise it is the
            // combo's selected value, which is 0 right after initialization.
            DataChanged?.Invoke(this, new ValueEventArgs<KeyValuePair<string, object>>(new KeyValuePair<string, object>("OwnerNr", chkAllCatalogs.Checked ? null : OwnerNrValue)));
        }

        public event EventHandler EndDataInit;
        private void DataInitEnded()
        {
            EndDataInit?.Invoke(this, EventArgs.Empty);
        }

        #endregion IDataSelector members
    }
}
