namespace GalviDex.Base.UI.Controls
{
    using GalviDex.Base.UI.Properties;
    partial class TitlebarControl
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
            this.lblMaximize = new System.Windows.Forms.Label();
            this.lblMinimize = new System.Windows.Forms.Label();
            this.lblClose = new System.Windows.Forms.Label();
            this.lblHelp = new System.Windows.Forms.Label();
            this.lblPrint = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblMaximize
            //
            this.lblMaximize.BackColor = System.Drawing.Color.Transparent;
            this.lblMaximize.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblMaximize.Image = img.tbarMaximize_42x29;
            this.lblMaximize.Location = new System.Drawing.Point(216, 0);
            this.lblMaximize.Name = "lblMaximize";
            this.lblMaximize.Size = new System.Drawing.Size(42, 30);
            this.lblMaximize.TabIndex = 1;
            this.lblMaximize.Click += new System.EventHandler(this.lblMaximize_Click);
            this.lblMaximize.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            this.lblMaximize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseHover);
            //
            // lblMinimize
            //
            this.lblMinimize.BackColor = System.Drawing.Color.Transparent;
            this.lblMinimize.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblMinimize.Image = img.tbarMinimize_42x29;
            this.lblMinimize.Location = new System.Drawing.Point(174, 0);
            this.lblMinimize.Name = "lblMinimize";
            this.lblMinimize.Size = new System.Drawing.Size(42, 30);
            this.lblMinimize.TabIndex = 0;
            this.lblMinimize.Click += new System.EventHandler(this.lblMinimize_Click);
            this.lblMinimize.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            this.lblMinimize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseHover);
            //
            // lblClose
            //
            this.lblClose.BackColor = System.Drawing.Color.Transparent;
            this.lblClose.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblClose.Image = img.tbarClose_42x29;
            this.lblClose.Location = new System.Drawing.Point(258, 0);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(42, 30);
            this.lblClose.TabIndex = 2;
            this.lblClose.Click += new System.EventHandler(this.lblClose_Click);
            this.lblClose.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            this.lblClose.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblClose_MouseMove);
            //
            // lblHelp
            //
            this.lblHelp.BackColor = System.Drawing.Color.Transparent;
            this.lblHelp.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblHelp.Image = cmono.QuestionButton_16x16;
            this.lblHelp.Location = new System.Drawing.Point(144, 0);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(30, 30);
            this.lblHelp.TabIndex = 3;
            this.lblHelp.Click += new System.EventHandler(this.lblHelp_Click);
            this.lblHelp.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            this.lblHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseHover);
            //
            // lblPrint
            //
            this.lblPrint.BackColor = System.Drawing.Color.Transparent;
            this.lblPrint.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblPrint.Image = cmono.Printer_16x16;
            this.lblPrint.Location = new System.Drawing.Point(114, 0);
            this.lblPrint.Name = "lblPrint";
            this.lblPrint.Size = new System.Drawing.Size(30, 30);
            this.lblPrint.TabIndex = 4;
            this.lblPrint.Click += new System.EventHandler(this.lblPrint_Click);
            this.lblPrint.MouseLeave += new System.EventHandler(this.Control_MouseLeave);
            this.lblPrint.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Control_MouseHover);
            //
            // TitlebarControl
            //
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.Controls.Add(this.lblPrint);
            this.Controls.Add(this.lblHelp);
            this.Controls.Add(this.lblMinimize);
            this.Controls.Add(this.lblMaximize);
            this.Controls.Add(this.lblClose);
            this.Name = "TitlebarControl";
            this.Size = new System.Drawing.Size(300, 30);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblMinimize;
        private System.Windows.Forms.Label lblMaximize;
        private System.Windows.Forms.Label lblClose;
        public System.Windows.Forms.Label lblHelp;
        public System.Windows.Forms.Label lblPrint;
    }
}
