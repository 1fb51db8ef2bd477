using System;

namespace GalviDex.Base.UI.Controls
{
    partial class FileLinkControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.lnkLink = new System.Windows.Forms.LinkLabel();
            this.txtLink = new GalviDex.Base.UI.Controls.WTTextBox();
            this.SuspendLayout();
            // 
            // lnkLink
            // 
            this.lnkLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkLink.AutoEllipsis = true;
            this.lnkLink.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lnkLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkLink.Location = new System.Drawing.Point(1, 2);
            this.lnkLink.Margin = new System.Windows.Forms.Padding(3);
            this.lnkLink.Name = "lnkLink";
            this.lnkLink.Size = new System.Drawing.Size(84, 15);
            this.lnkLink.TabIndex = 21;
            this.lnkLink.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lnkLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLink_LinkClicked);
            // 
            // txtLink
            // 
            this.txtLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLink.BackColor = System.Drawing.SystemColors.ControlLight;
            this.txtLink.Location = new System.Drawing.Point(0, 0);
            this.txtLink.Name = "txtLink";
            this.txtLink.Size = new System.Drawing.Size(86, 20);
            this.txtLink.TabIndex = 22;
            this.txtLink.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FileLinkControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtLink);
            this.Controls.Add(this.lnkLink);
            this.Name = "FileLinkControl";
            this.Size = new System.Drawing.Size(86, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FileLinkControl_Paint);
            this.Validated += new System.EventHandler(this.FileLinkControl_Validated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel lnkLink;
        private WTTextBox txtLink;
    }
}
