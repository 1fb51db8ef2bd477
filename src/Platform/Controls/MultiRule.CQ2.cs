/*
 * Dialog that lets the user pick a preset from a read-only combo filled from the preset data path.
 * The chosen name reaches the base search form through SelectedValue. On load it preselects the
 * value given to the constructor. If the list holds only the blank entry or one file besides it,
 * it runs the OK handling at once, so no choice is shown.
 */
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.Configuration;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Search;
using GalviDex.Platform.DataBase;
using GalviDex.Shared.UIConstants;
using static GalviDex.Base.WTLanguage;
using static GalviDex.Shared.SQLConstants;

namespace GalviDex.Platform.Controls
{
    [WTLanguageInfo("PCS")]
    public class frmPresetSelect : WTSearchFormBase
    {
        private readonly  static Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string InitialValue;

        /// <summary>
        /// Yields null when nothing is selected, and " " for the blank entry.
        /// </summary>
        protected override object SelectedValue => ((PresetFileDefinition)cboPresetFileDef.SelectedItem)?.PresetFileName;

        /// <summary>
        /// Used only through the public constructor, which adds the skin, the initial value and the
        /// OK handler.
        /// </summary>
        private frmPresetSelect()
        {
            InitializeComponent();
        }
        public frmPresetSelect(SkinIds skinId, string initialValue) : this()
        {
            Skin = Skin.GetSkin(skinId);
            InitialValue = initialValue;
            btnOK.Click += (_, __) => btnOK_ClickedProc();
        }

        private void frmPresetSelect_Load(object sender, System.EventArgs e)
        {
            cboPresetFileDef.LoadDS(WTDataPaths.PresetDefs);
            cboPresetFileDef.SelectedValue = InitialValue;
            // A count of 1 is the blank entry alone; 2 is the blank entry plus one preset.
            if ( cboPresetFileDef.HasSingleFileValue || cboPresetFileDef.HasSingleEmptyValue ) btnOK_ClickedProc();
        }
        protected override void btnOK_ClickedProc()
        {
            // The wait cursor covers the whole base OK handling.
            using ( new WaitingCursor(this) )
                base.btnOK_ClickedProc();
        }
        private void cboPresetFileDef_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The blank " " entry and an empty selection both count as whitespace, so OK is
            // disabled for them.
            btnOK.Enabled = !string.IsNullOrWhiteSpace((string)SelectedValue);
        }

        #region WinForms generated code
        private System.ComponentModel.IContainer components;
        private PresetROCombo cboPresetFileDef;
        private WTButton btnOK;

        protected override void Dispose(bool disposing)
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var itemStringFormat = new System.Drawing.StringFormat();
            cboPresetFileDef = new PresetROCombo();
            btnOK = new WTButton();
            WTViewContainer.SuspendLayout();
            SuspendLayout();
            //
            // WTViewContainer
            //
            WTViewContainer.Controls.Add(btnOK);
            WTViewContainer.Controls.Add(cboPresetFileDef);
            WTViewContainer.Size = new System.Drawing.Size(245, 99);
            //
            // Titlebar
            //
            Titlebar.Help = true;
            Titlebar.Size = new System.Drawing.Size(245, 24);
            //
            // cboPresetFileDef
            //
            cboPresetFileDef.AppUserSelectionOperationsEnabled = false;
            cboPresetFileDef.BackColor = System.Drawing.Color.White;
            cboPresetFileDef.ColumnPadding = 6;
            cboPresetFileDef.DenyLeavingOnAbsentEntry = false;
            cboPresetFileDef.DisplayMember = "PresetFileName";
            cboPresetFileDef.DrawMode = DrawMode.Normal;
            cboPresetFileDef.DropDownHeight = 200;
            cboPresetFileDef.DropDownStyle = ComboBoxStyle.DropDownList;
            cboPresetFileDef.DropDownWidth = 0;
            cboPresetFileDef.ForcePopDown = true;
            cboPresetFileDef.IsDroppedDown = false;
            itemStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            itemStringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            itemStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            itemStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            itemStringFormat.Trimming = System.Drawing.StringTrimming.Character;
            cboPresetFileDef.ItemStringFormat = itemStringFormat;
            cboPresetFileDef.Location = new System.Drawing.Point(12, 28);
            cboPresetFileDef.MaxDropDownItems = 0;
            cboPresetFileDef.MaximizeHeightWhenDroppingDown = false;
            cboPresetFileDef.Name = "cboPresetFileDef";
            cboPresetFileDef.NullValueEnabled = false;
            cboPresetFileDef.ReadOnly = true;
            cboPresetFileDef.RowPadding = 4;
            cboPresetFileDef.SelectedIndex = -1;
            cboPresetFileDef.SelectedItem = null;
            cboPresetFileDef.SelPropertyName = null;
            cboPresetFileDef.Size = new System.Drawing.Size(225, 20);
            cboPresetFileDef.Sorted = false;
            cboPresetFileDef.TabIndex = 0;
            cboPresetFileDef.TextAreaBorderStyle = ButtonBorderStyle.Solid;
            cboPresetFileDef.UpdateSelectedIndexOnHover = true;
            cboPresetFileDef.ValueMember = "PresetFileName";
            cboPresetFileDef.SelectedIndexChanged += cboPresetFileDef_SelectedIndexChanged;
            //
            // btnOK
            //
            btnOK.BaseFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
            btnOK.EmphasizeWhenDisabled = false;
            btnOK.Font = null;
            btnOK.ForeColor = System.Drawing.Color.FromArgb(66, 66, 66);
            btnOK.Location = new System.Drawing.Point(87, 59);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Tag = "/T";
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            //
            // frmPresetSelect
            //
            AcceptButton = btnOK;
            ClientSize = new System.Drawing.Size(247, 125);
            MaximumSize = new System.Drawing.Size(247, 125);
            MinimumSize = new System.Drawing.Size(247, 125);
            Name = "frmPresetSelect";
            Text = "Generate presetting data";
            Load += frmPresetSelect_Load;
            WTViewContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
