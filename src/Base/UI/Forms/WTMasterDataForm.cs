/*
 * Base form for editing master data records, with a header of ribbon panels whose buttons forward
 * their clicks to events on the header control. The constructor builds the designer layout, fixes
 * the docking order and wires the buttons. SetupAccess fills one access container per operation
 * with providers and binds each container to its button, the view container or the titlebar print
 * flag. The overridden save, new and delete commands click the matching buttons.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;

using GalviDex.Base.UserAccess;

using System.Drawing;

using UIConstants = GalviDex.Shared.UIConstants;

namespace GalviDex.Base.UI.Forms {
    public partial class WTMasterDataForm : WTMasterDataSettingsForm {

        protected readonly AccessProviderContainer NewOpEnabler = new AccessProviderContainer();
        protected readonly AccessProviderContainer CopyOpEnabler = new AccessProviderContainer();
        protected readonly AccessProviderContainer SaveOpEnabler = new AccessProviderContainer();
        protected readonly AccessProviderContainer DeleteOpEnabler = new AccessProviderContainer();
        protected readonly AccessProviderContainer WTViewContainerEnabler = new AccessProviderContainer();
        protected readonly AccessProviderContainer PrintEnabler = new AccessProviderContainer();
        protected static readonly IAccessProvider AlwaysDisallowed = new AlwaysDisallowed();
        /// <summary>
        /// Subclasses may set this before SetupAccess runs. Otherwise it becomes AlwaysAllowed
        /// there, so copy, save, delete, print and the view are gated only by their other
        /// providers.
        /// </summary>
        protected IAccessProvider CurrentEntityNotNull;

        protected override void SetupAccess() {
            CurrentEntityNotNull ??= AlwaysAllowed;

            // Providers are added before base.SetupAccess and the bindings below, so each
            // container already holds its providers when it is bound.
            NewOpEnabler.Add(ProductLicenseOK);
            CopyOpEnabler.Add(CurrentEntityNotNull, ProductLicenseOK);
            SaveOpEnabler.Add(CurrentEntityNotNull, ProductLicenseOK);
            DeleteOpEnabler.Add(CurrentEntityNotNull, ProductLicenseOK);
            PrintEnabler.Add(CurrentEntityNotNull);
            WTViewContainerEnabler.Add(CurrentEntityNotNull);

            base.SetupAccess();
            SetupAccessForControls(NewOpEnabler, btnNew);
            SetupAccessForControls(CopyOpEnabler, btnCopy);
            SetupAccessForControls(SaveOpEnabler, btnSave);
            SetupAccessForControls(DeleteOpEnabler, btnDelete);
            SetupAccessByAction(PrintEnabler, isAllowed => Titlebar.Print = isAllowed);
            SetupAccessForControls(WTViewContainerEnabler, WTViewContainer);
        }

        /// <summary>
        /// Protected, so only subclasses can create the form.
        /// </summary>
        protected WTMasterDataForm() {
            Initialize();
        }

        private void Initialize() {
            InitializeComponent();
            StatusColoredDivider.Color = UIConstants.Colors.Forms.MainMenuBackgroundColor;
            WTViewContainer.Visible = true;
            WTViewContainer.BackColor = UIConstants.Colors.Forms.MainBackgroundColor;
            SetupHeader();
        }

        private void PositionElements() {
            // Higher child indexes dock first. The header (2) takes the top edge, the divider (1)
            // sits below it, and the view container (0) is laid out last.
            Controls.SetChildIndex(WTViewContainer, 0);
            Controls.SetChildIndex(StatusColoredDivider, 1);
            Controls.SetChildIndex(wtMasterDataHeader, 2);
        }

        /// <summary>
        /// Expects the panels in left-to-right order. With Dock set to Left, the control with the
        /// highest child index docks first and ends up leftmost, so the indexes are reversed. For
        /// three panels, panels[2] gets 0, panels[1] gets 1 and panels[0] gets 2, which leaves
        /// panels[0] at the left edge.
        /// </summary>
        protected void SetupHeaderPanelsLayout(Control[] headerPanels) {
            var pCount = headerPanels.Length;

            for (var i = pCount - 1; i >= 0; i--) {
                wtMasterDataHeader.Controls.SetChildIndex(headerPanels[i], pCount - i - 1);
            }

            for (var i = 0; i < pCount; i++) {
                headerPanels[i].Dock = DockStyle.Left;
            }

            wtMasterDataHeader.Invalidate();
        }

        protected bool HelpCanExecute() {
            return true;
        }
        protected void HelpExecuted() {
            ShowHelp();
        }

        /// <summary>
        /// Clicking the button runs the same Click handlers as a user click, so the header events
        /// fire the same way.
        /// </summary>
        protected override void RunSaveFunction() {
            btnSave.PerformClick();
        }

        protected override void RunNewFunction() {
            btnNew.PerformClick();
        }

        protected override void RunDelFunction() {
            btnDelete.PerformClick();
        }

        private void SetupHeader() {
            PositionElements();
            btnNew.Click += (_, ea) => wtMasterDataHeader.OnNewButtonClick(ea);
            btnCopy.Click += (_, ea) => wtMasterDataHeader.OnCopyButtonClick(ea);
            btnDelete.Click += (_, ea) => wtMasterDataHeader.OnDeleteButtonClick(ea);
            btnSave.Click += (_, ea) => wtMasterDataHeader.OnSaveButtonClick(ea);
            btnRCStatus.Click += (_, ea) => wtMasterDataHeader.OnRCStatusButtonClick(ea);
            btnPrev.Click += (_, ea) => wtMasterDataHeader.OnPrevButtonClick(ea);
            btnNext.Click += (_, ea) => wtMasterDataHeader.OnNextButtonClick(ea);
            btnSWin.Click += (_, ea) => wtMasterDataHeader.OnSWinButtonClick(ea);
            // Navigation starts disabled; subclasses enable it through ViewPrevNextControls.
            ViewPrevNextControls(false);
        }

        protected void ViewPrevNextControls(bool show) {
            // Stays enabled in design mode whatever the value of show.
            rbpNavigation.Enabled = show || WTForms.IsDesignMode;
        }

        /// <summary>
        /// Does nothing unless the form implements INewDataApplicable. In that case the text
        /// entered in the input box is passed to ApplyNewData.
        /// </summary>
        protected virtual void HeaderDoubleClick() {
            (this as INewDataApplicable)?.ApplyNewData(WTInputBoxForm.Show(WTLang.GetCaptionSafe("WT", "Msg", "111", "Enter ID"), "LanriNor", Skin.SkinId));
        }

        private void wtMasterDataHeader_DoubleClick(object sender, EventArgs e) {
            // DebugProc runs instead of HeaderDoubleClick only when the WTDebug flag is set and
            // exactly Shift and Control are held.
            if (WTDebug.Is_alk_ws && ModifierKeys == (Keys.Shift | Keys.Control))
                DebugProc();
            else
                HeaderDoubleClick();
        }

        protected void SetStatusColor(Color color) {
            StatusColoredDivider.Color = color;
        }

        /// <summary>
        /// Empty hook for subclasses; it is reached only through the debug double click.
        /// </summary>
        protected virtual void DebugProc() {
        }
    }
}
