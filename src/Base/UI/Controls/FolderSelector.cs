/*
 * Text box with a folder-browse button that also serves as the grid editing control for
 * FolderCell. Every change to the text box, whether typed or picked in the dialog, marks the
 * control as changed and tells the owning grid that the current cell is dirty. This requires
 * EditingControlDataGridView to be set before any text change. Value and
 * EditingControlFormattedValue both read and write the text box directly.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Base.UI.Controls
{
    public partial class FolderSelector : UserControl, IDataGridViewEditingControl
    {
        public FolderSelector()
        {
            InitializeComponent();
            txtCurrentFolder.TextChanged += OnValueChange;
        }

        public string Value
        {
            get => txtCurrentFolder.Text;

            set
            {
                txtCurrentFolder.Text = value;
                txtCurrentFolder.Refresh();
            }
        }

        private void btnShowFolderSelectDialog_Click( object sender, EventArgs e )
        {
            // The dialog opens at the current folder when it exists and otherwise at the
            // application's executable folder; the chosen folder is stored with a trailing
            // separator via WTIO.AddTrailingDirSeparator.
            string initialFolder = !string.IsNullOrEmpty(txtCurrentFolder.Text) && Directory.Exists(txtCurrentFolder.Text) ? txtCurrentFolder.Text :
                                                        Path.GetDirectoryName(Application.ExecutablePath);
            if ( WTForms.TryGetFolderPath( Environment.SpecialFolder.MyComputer, "", initialFolder, out var targetFolder ) )
            {
                txtCurrentFolder.Text = WTIO.AddTrailingDirSeparator( targetFolder );
            }
        }

        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            // Ctrl+C copies only the text box selection and is always reported as handled, even
            // with nothing selected, so the key is not processed any further.
            if ( keyData == (Keys.C | Keys.Control) )
            {
                if ( !string.IsNullOrEmpty( txtCurrentFolder.SelectedText ) )
                {
                    Clipboard.SetText( txtCurrentFolder.SelectedText );

                }

                return true;
            }

            return base.ProcessCmdKey( ref msg, keyData );
        }

        #region IDataGridViewEditingControl Members

        public object EditingControlFormattedValue
        {
            get => Value;
            set
            {
                // Values that are not strings are ignored, leaving the text unchanged.
                if ( value is string )
                {
                    Value = (string)value;
                }

            }
        }

        public object GetEditingControlFormattedValue( DataGridViewDataErrorContexts context )
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl( DataGridViewCellStyle dataGridViewCellStyle )
        {
        }

        public int EditingControlRowIndex
        {
            get => rowIndex;
            set => rowIndex = value;
        }

        public bool EditingControlWantsInputKey( Keys keyData, bool dataGridViewWantsInputKey )
        {
            Keys keyCode = keyData & Keys.KeyCode;
            // The control keeps the MButton key code and the navigation keys from PageUp through
            // Down (PageUp, PageDown, End, Home and the arrows); any other key goes to the control
            // only when the grid does not claim it.
            if ( keyCode == Keys.MButton ||
                (keyCode >= Keys.PageUp && keyCode <= Keys.Down) )
                return true;

            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit( bool selectAll )
        {
        }

        public bool RepositionEditingControlOnValueChange => false;

        public DataGridView EditingControlDataGridView
        {
            get => dataGridView;
            set => dataGridView = value;
        }

        public bool EditingControlValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public Cursor EditingPanelCursor => base.Cursor;

        #endregion

        protected void OnValueChange( object sender, EventArgs e )
        {
            valueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty( true );
        }

        private DataGridView dataGridView;
        private bool valueChanged = false;
        private int rowIndex;
    }
}
