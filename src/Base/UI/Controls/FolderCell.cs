/*
 * Grid cell that holds a folder path as text and is edited through a hosted FolderSelector. The
 * cell copies its value into the selector when editing starts. When the cell is left, it marks the
 * grid's current cell with an error if the cell's non-empty value is not an existing directory.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace GalviDex.Base.UI.Controls
{
    public class FolderCell : DataGridViewTextBoxCell
    {
        public FolderCell()
            : base()
        {
            this.Value = "";
        }

        public override void InitializeEditingControl( int rowIndex, object
            initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle )
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl( rowIndex, initialFormattedValue,
                dataGridViewCellStyle );
            // EditType makes the grid create a FolderSelector, so the editing control is cast to
            // that type here.
            FolderSelector ctl =
                DataGridView.EditingControl as FolderSelector;
            ctl.Value = this.Value?.ToString();
        }

        public override Type EditType => typeof( FolderSelector );

        public override Type ValueType => typeof( string);

        public override object DefaultNewRowValue => "";

        protected override void OnLeave( int rowIndex, bool throughMouseClick )
        {
            DataGridViewCell cell = DataGridView.CurrentCell;

            // Null and empty values clear the error rather than flag it.
            if ( cell.Value != null && cell.Value.ToString() != string.Empty && !Directory.Exists( cell.Value.ToString() ) )
            {
                cell.ErrorText = "This folder does not exist. Choose one by clicking on the folder button.";
            } else
            {
                cell.ErrorText = string.Empty;
            }

            base.OnLeave( rowIndex, throughMouseClick );
        }
    }
}
