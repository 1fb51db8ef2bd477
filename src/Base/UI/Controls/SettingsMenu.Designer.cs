namespace GalviDex.Base.UI.Controls
{
    partial class SettingsMenu
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // call base class method to handle clean up
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.ContentPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.coloredDivider = new GalviDex.Base.UI.Controls.ColoredDivider();
            this.SuspendLayout();
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.AutoSize = true;
            this.CaptionLabel.Location = new System.Drawing.Point(4, 4);
            this.CaptionLabel.Name = "CaptionLabel";
            this.CaptionLabel.Size = new System.Drawing.Size(35, 13);
            this.CaptionLabel.TabIndex = 0;
            this.CaptionLabel.Text = "label1";
            // 
            // ContentPanel
            // 
            this.ContentPanel.Location = new System.Drawing.Point(7, 46);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(152, 198);
            this.ContentPanel.TabIndex = 2;
            // 
            // coloredDivider
            // 
            this.coloredDivider.Color = System.Drawing.Color.Black;
            this.coloredDivider.Location = new System.Drawing.Point(4, 21);
            this.coloredDivider.Name = "coloredDivider";
            this.coloredDivider.Size = new System.Drawing.Size(100, 1);
            this.coloredDivider.TabIndex = 1;
            // 
            // SettingsMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.coloredDivider);
            this.Controls.Add(this.CaptionLabel);
            this.Name = "SettingsMenu";
            this.Size = new System.Drawing.Size(169, 254);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label CaptionLabel;
        public System.Windows.Forms.FlowLayoutPanel ContentPanel;
        private ColoredDivider coloredDivider;
    }
}
