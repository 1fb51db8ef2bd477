using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Platform
{
    /// <summary>
    /// The main window: an MDI container with one menu entry per screen.
    /// </summary>
    public class frmMain : WTForm, IWTMainForm
    {
        private readonly MenuStrip menu = new MenuStrip();

        public frmMain()
        {
            Name = nameof(frmMain);
            Text = WTForms.DefaultMessageHeader;
            IsMdiContainer = true;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new System.Drawing.Size(1024, 768);
            MainMenuStrip = menu;
            Controls.Add(menu);
            FormClosing += (sender, e) => e.Cancel |= !CanBeClosed;
        }

        public bool MenuLocked
        {
            get => !menu.Enabled;
            set => menu.Enabled = !value;
        }

        public bool CanBeClosed { get; set; } = true;

        public void CloseAllSubforms(Form except)
        {
            foreach (var child in MdiChildren)
                if (child != except)
                    child.Close();
        }
    }
}
