namespace GalviDex.Base.UI.Controls
{
    partial class Titlebar
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TitlebarControl = new GalviDex.Base.UI.Controls.TitlebarControl();
            this.lbl_Caption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // TitlebarControl
            //
            this.TitlebarControl.AutoSize = true;
            this.TitlebarControl.BackColor = System.Drawing.Color.Transparent;
            this.TitlebarControl.Close = true;
            this.TitlebarControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.TitlebarControl.Help = true;
            this.TitlebarControl.Location = new System.Drawing.Point(172, 0);
            this.TitlebarControl.Maximize = false;
            this.TitlebarControl.Minimize = false;
            this.TitlebarControl.Name = "TitlebarControl";
            this.TitlebarControl.Print = true;
            this.TitlebarControl.Size = new System.Drawing.Size(102, 24);
            this.TitlebarControl.TabIndex = 0;
            //
            // lbl_Caption
            //
            this.lbl_Caption.AutoSize = true;
            this.lbl_Caption.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl_Caption.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lbl_Caption.Location = new System.Drawing.Point(0, 0);
            this.lbl_Caption.Margin = new System.Windows.Forms.Padding(7, 0, 3, 0);
            this.lbl_Caption.Name = "lbl_Caption";
            this.lbl_Caption.Padding = new System.Windows.Forms.Padding(7, 5, 0, 0);
            this.lbl_Caption.Size = new System.Drawing.Size(7, 18);
            this.lbl_Caption.TabIndex = 1;
            this.lbl_Caption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Caption_MouseDown);
            //
            // Titlebar
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.TitlebarControl);
            this.Controls.Add(this.lbl_Caption);
            this.DoubleBuffered = true;
            this.Name = "Titlebar";
            this.Size = new System.Drawing.Size(274, 24);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Caption_MouseDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TitlebarControl TitlebarControl;
        private System.Windows.Forms.Label lbl_Caption;
    }
}
