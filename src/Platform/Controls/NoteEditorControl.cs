/*
 * Multiline text box for editing a note. It keeps the text it started with, so callers can read
 * the current text and ask whether the user edited it.
 */
using System.Windows.Forms;

namespace GalviDex.Platform.Controls
{
    public class NoteEditorControl : UserControl
    {
        #region Constructors and assorted user code
        public NoteEditorControl(string InitNoteText)
        {
            InitializeComponent();
            // Null becomes empty, so InitialNoteText is never null when NoteTextChanged compares
            // against it.
            InitialNoteText = txtNote.Text = InitNoteText ?? string.Empty;
        }

        public string NoteText => txtNote.Text ?? string.Empty;

        public bool ReadOnly
        {
            get => txtNote.ReadOnly;
            set => txtNote.ReadOnly = value;
        }

        /// <summary>
        /// String.Equals compares ordinally, so any difference counts as a change, even case or a
        /// trailing space ("a" against "a ").
        /// </summary>
        public bool NoteTextChanged => !InitialNoteText.Equals(txtNote.Text);

        private string InitialNoteText;

        private void NoteEditorControl_Load(object sender, System.EventArgs e)
        {
            // Puts the caret after the last character with nothing selected, so typing appends.
            txtNote.SelectionStart = txtNote.Text.Length;
            txtNote.DeselectAll();
        }

        #endregion Constructors and assorted user code

        #region WinForms generated code
        private System.ComponentModel.IContainer components;
        private TextBox txtNote;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            txtNote = new TextBox();
            SuspendLayout();
            //
            // txtNote
            //
            txtNote.BorderStyle = BorderStyle.FixedSingle;
            txtNote.Dock = DockStyle.Fill;
            txtNote.Location = new System.Drawing.Point(0, 0);
            txtNote.Multiline = true;
            txtNote.Name = "txtNote";
            txtNote.ScrollBars = ScrollBars.Vertical;
            txtNote.Size = new System.Drawing.Size(280, 150);
            txtNote.TabIndex = 0;
            //
            // NoteEditorControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(txtNote);
            Name = "NoteEditorControl";
            Size = new System.Drawing.Size(280, 150);
            Load += NoteEditorControl_Load;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
