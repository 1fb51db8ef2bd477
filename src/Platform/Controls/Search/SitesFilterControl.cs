/*
 * Builds a site filter from a sites combo, an all-sites check box and a stock-mode combo, all
 * feeding one DGVSelectionCriteriaSet. The constructor registers the criteria, subscribes to the
 * set's FilterChanged and loads both combos. When the handle is created, it copies the selected
 * site into the SiteNr criterion and raises EndDataInit. Each filter change in the set raises
 * DataChanged with the pair ("SiteNr", selected site value). StockComboBox turns its chosen mode
 * into Stock and PSUsed criteria inside its own nested set.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Search;

namespace GalviDex.Platform.Controls.Search
{
    public partial class SitesFilterControl : UserControl, IPluginControl, IDataSelector<System.Collections.Generic.KeyValuePair<string, object>>
    {
        /// <summary>
        /// Stays null when the control is built in design mode, because the constructor returns
        /// before assigning it.
        /// </summary>
        public readonly DGVSelectionCriteriaSet Criteria;
        private readonly WTDataProvider WTDP = Base.DrabeRel.WTDP;

        /// <summary>
        /// Only toggles visibility. The stock combo's criteria stay part of Criteria either way.
        /// </summary>
        public bool IsUseOrStockVisible
        {
            get => cboUseOrStock.Visible;
            set => cboUseOrStock.Visible = value;
        }

        public bool IsAllSitesVisible
        {
            get => chkSiteFilterAll.Visible;
            set
            {
                if (!value)
                {
                    chkSiteFilterAll.Checked = false;
                    // Hiding the box also unchecks it, so the site filter cannot stay on all sites
                    // while the box is out of sight. The combo is then placed 3 px inside the
                    // right edge: Width 438, combo 196 gives 239.
                    cboSites.Left = Width - cboSites.Width - 3;
                }
                chkSiteFilterAll.Visible = value;
            }
        }

        public SitesFilterControl()
        {
            InitializeComponent();

            // In the designer, the code stops after layout: no criteria, no data loading and no
            // handle hook.
            if (WTForms.IsDesignMode) return;

            cboSites.SelPropertyName = "SelSiteNr";
            chkSiteFilterAll.SelPropertyName = "SelSitesAll";
            cboUseOrStock.SelPropertyName = "SelStockModeNr";

            Criteria = new DGVSelectionCriteriaSet(false);
            InitializeCriteria();
            // This subscription is made before LoadData, so filter changes raised while the combos
            // load already produce DataChanged.
            Criteria.FilterChanged += (_, __) => { OnDataChanged(); };

            LoadData();

            // Runs on every handle creation, so a recreated handle re-applies the site selection
            // and raises EndDataInit again. When all sites is checked, SiteNr is not set here.
            HandleCreated += (_, __) =>
            {
                if (!chkSiteFilterAll.Checked) ((IntValueCriterion)Criteria["SiteNr"]).Set(cboSites.SelectedValue);
                DataInitEnded();
            };
        }

        /// <summary>
        /// Must run before LoadData and before the HandleCreated lookup of "SiteNr". Both combos
        /// treat the all-sites box as their master check box.
        /// </summary>
        private void InitializeCriteria()
        {
            cboSites.Criterion = Criteria.AddCriterion(new IntValueCriterion("SiteNr"), true);
            cboSites.MasterCheckBox = chkSiteFilterAll;
            // The stock combo's criterion is its own criteria set, which is nested here as one
            // entry.
            Criteria.AddCriterion(cboUseOrStock.Criterion, true);
            cboUseOrStock.MasterCheckBox = chkSiteFilterAll;
        }

        public void LoadData()
        {
            cboSites.LoadData(WTDP);

            cboUseOrStock.LoadData();

            // The handler is attached only if the box reports visible at this call. Otherwise the
            // box does not drive the sites criterion's All flag.
            if (!IsAllSitesVisible) return;

            chkSiteFilterAll.CheckedChanged += ChkSiteFilterAllOnCheckedChanged;
            // Applies the box's current state straight away instead of waiting for the first
            // change.
            ChkSiteFilterAllOnCheckedChanged(chkSiteFilterAll, EventArgs.Empty);
        }

        private void ChkSiteFilterAllOnCheckedChanged(object sender, EventArgs eventArgs)
        {
            ((Criterion)cboSites.Criterion).All = (sender as CheckBox).Checked;
        }

        public void RestoreUserSelectableControls()
        {
            cboSites.RestoreAppUserSelection();
            cboUseOrStock.RestoreAppUserSelection();
            chkSiteFilterAll.RestoreAppUserSelection();
        }

        /// <summary>
        /// Reads the combo directly, so DataChanged reports the selected site even when all sites
        /// is checked.
        /// </summary>
        private object SiteNrValue => cboSites.SelectedValue;


        #region Implementation of IDataSelector<KeyValuePair<string,object>>

        /// <summary>
        /// Values that are not bool are ignored. Setting Checked raises CheckedChanged, which
        /// updates the All flag if the handler is attached.
        /// </summary>
        public void SetData(object value)
        {
            if (value is bool)
            {
                var boolValue = (bool)value;
                chkSiteFilterAll.Checked = boolValue;
            }
        }

        public event EventHandler<ValueEventArgs<System.Collections.Generic.KeyValuePair<string, object>>> DataChanged;

        private void OnDataChanged()
        {
            DataChanged?.Invoke(this, new ValueEventArgs<System.Collections.Generic.KeyValuePair<string, object>>(new System.Collections.Generic.KeyValuePair<string, object>("SiteNr", SiteNrValue)));
        }

        public event EventHandler EndDataInit;

        private void DataInitEnded()
        {
            EndDataInit?.Invoke(this, EventArgs.Empty);
        }
        #endregion Implementation of IDataSelector<KeyValuePair<string,object>>
    }

    /// <summary>
    /// Its criterion is a nested set of PSUsed, Stock ("{0}&gt;0") and Switch. Stock and PSUsed
    /// have FireFilterChanged turned off, so Switch is the member left able to signal a change.
    /// </summary>
    internal class StockComboBox : CriterionComboBox
    {
        private readonly DGVSelectionCriteriaSet criteriaSet;

        public StockComboBox() : base()
        {
            this.SelPropertyName = "SelStockModeNr";
            criteriaSet = new DGVSelectionCriteriaSet(false);
            criteriaSet.AddCriterion(new SubsetBoolCriterion("PSUsed"), false).FireFilterChanged = false;
            criteriaSet.AddCriterion(new BoolExpressionCriterion("Stock", "{0}>0"), false).FireFilterChanged = false;
            criteriaSet.AddCriterion(new DummyCriterion("Switch"), true);
            this.Criterion = criteriaSet;
        }

        /// <summary>
        /// Offers two modes with localized captions and fallback text: "In use" maps to 1 and "On
        /// stock" maps to 2.
        /// </summary>
        internal void LoadData()
        {
            var lwln = WTLanguage.GetDefaultInstance();

            var entries = new[]
                {
                        new StockSelectionCriterionEntry(lwln.GetCaptionSafe("WT", "SitesFilterControl", "InUse", "In use"), StockSelectionCriterionEntry.STOCK_SELECTION_MODE_USABLE),
                        new StockSelectionCriterionEntry(lwln.GetCaptionSafe("WT", "SitesFilterControl", "OnStock", "On stock"), StockSelectionCriterionEntry.STOCK_SELECTION_MODE_STOCK)
                    };

            this.DisplayMember = "Caption";
            this.ValueMember = "StockSelectionMode";
            // DisplayMember and ValueMember are set before DataSource so the binding uses them.
            this.DataSource = entries;
        }

        private class StockSelectionCriterionEntry
        {
            internal const int STOCK_SELECTION_MODE_USABLE = 1;
            internal const int STOCK_SELECTION_MODE_STOCK = 2;

            public string Caption { get; set; }
            public int StockSelectionMode { get; set; }

            internal StockSelectionCriterionEntry(string caption, int ssm)
            {
                Caption = caption; StockSelectionMode = ssm;
            }
        }

        /// <summary>
        /// Gives an empty filter string and never has a value. It only lets SetCriteria signal a
        /// change through Switch.
        /// </summary>
        private class DummyCriterion : SimpleCriterion
        {
            internal DummyCriterion(string name) : base(name) { }

            public override string FilterString => "";
            public override bool HasValue => false;
        }

        /// <summary>
        /// Passing false sets All on both Stock and PSUsed; passing true clears it.
        /// </summary>
        protected override void SwitchCriteria(bool enableCriteria)
        {
            ((Criterion)criteriaSet["Stock"]).All = !enableCriteria;
            ((Criterion)criteriaSet["PSUsed"]).All = !enableCriteria;
        }
        /// <summary>
        /// For 2, Stock is set and PSUsed is reset; for 1, the reverse. Null resets both and skips
        /// saving. Any other int leaves both unchanged but is still saved. Switch is set last in
        /// every case, including null.
        /// </summary>
        protected override void SetCriteria(object selectedValue)
        {
            if (selectedValue == null)
            {
                ((Criterion)criteriaSet["Stock"]).Reset();
                ((Criterion)criteriaSet["PSUsed"]).Reset();
            }
            else
            {
                // The (int) cast assumes a non-null selected value is a boxed int.
                if ((int)selectedValue == StockSelectionCriterionEntry.STOCK_SELECTION_MODE_STOCK)
                {
                    ((Criterion)criteriaSet["Stock"]).Set(true);
                    ((Criterion)criteriaSet["PSUsed"]).Reset();
                }
                else if ((int)selectedValue == StockSelectionCriterionEntry.STOCK_SELECTION_MODE_USABLE)
                {
                    ((Criterion)criteriaSet["Stock"]).Reset();
                    ((Criterion)criteriaSet["PSUsed"]).Set(true);
                }
                SaveAppUserSelection();
            }
            ((Criterion)criteriaSet["Switch"]).Set(selectedValue);
        }
    }
}
