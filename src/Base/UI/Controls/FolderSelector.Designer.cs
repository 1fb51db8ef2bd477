using System.Drawing;
using GalviDex.Base.UI.Properties;


namespace GalviDex.Base.UI.Controls
{
    partial class FolderSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected System.Windows.Forms.TextBox txtCurrentFolder;
        protected WTButton btnShowFolderSelectDialog;
        protected System.Windows.Forms.ToolTip toolTip;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtCurrentFolder = new System.Windows.Forms.TextBox();
            this.btnShowFolderSelectDialog = new GalviDex.Base.UI.Controls.WTButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // txtCurrentFolder
            // 
            this.txtCurrentFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtCurrentFolder.Location = new System.Drawing.Point(0, 0);
            this.txtCurrentFolder.Name = "txtCurrentFolder";
            this.txtCurrentFolder.Size = new System.Drawing.Size(305, 20);
            this.txtCurrentFolder.TabIndex = 0;
            // 
            // btnShowFolderSelectDialog
            // 
            this.btnShowFolderSelectDialog.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnShowFolderSelectDialog.Font = null;
			this.btnShowFolderSelectDialog.ForeColor = System.Drawing.Color.FromArgb(( (int)( ( (byte)( 66 ) ) ) ), ( (int)( ( (byte)( 66 ) ) ) ), ( (int)( ( (byte)( 66 ) ) ) ));
            this.btnShowFolderSelectDialog.Image = cmono.FolderAOpen_16x16;
            this.btnShowFolderSelectDialog.Location = new System.Drawing.Point(311, 0);
            this.btnShowFolderSelectDialog.Name = "btnShowFolderSelectDialog";
            this.btnShowFolderSelectDialog.Size = new System.Drawing.Size(46, 20);
            this.btnShowFolderSelectDialog.TabIndex = 1;
            this.toolTip.SetToolTip(this.btnShowFolderSelectDialog, "Click to select folder");
            this.btnShowFolderSelectDialog.UseVisualStyleBackColor = true;
            this.btnShowFolderSelectDialog.Click += new System.EventHandler(this.btnShowFolderSelectDialog_Click);
            // 
            // FolderSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.btnShowFolderSelectDialog);
            this.Controls.Add(this.txtCurrentFolder);
            this.Name = "FolderSelector";
            this.Size = new System.Drawing.Size(357, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
