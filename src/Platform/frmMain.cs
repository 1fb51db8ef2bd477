using System;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.Platform
{
    /// <summary>
    /// The main window: an MDI container with one menu entry per screen; a dialog opens modal to it.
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

            AddScreen("Users", "Roles", () => DrabeRel.GetInstance<frmRoles>());
            AddScreen("Users", "Change password", () => DrabeRel.GetInstance<ChangePassword>(), true);
            AddScreen("Master data", "Materials", () => MaterialForm.GetInstance());
            AddScreen("Master data", "Job master", () => DrabeRel.GetInstance<frmJobMaster>());
        }

        private void AddScreen(string menuName, string screenName, Func<Form> createScreen, bool isDialog = false)
        {
            var menuItem = menu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(item => item.Text == menuName);
            if (menuItem == null)
                menu.Items.Add(menuItem = new ToolStripMenuItem(menuName));
            menuItem.DropDownItems.Add(screenName, null, (sender, e) =>
            {
                var screen = createScreen();
                if (isDialog)
                    ((WTForm)screen).ShowDialog(this);
                else
                    screen.Show();
            });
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
