using System;
using System.Linq;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UserAccess;
using GalviDex.Platform.UserAccess;

namespace GalviDex.Platform
{
    /// <summary>
    /// The main window: an MDI container with one menu entry per screen; a dialog opens modal to it.
    /// An entry is enabled while the user logged on has the right its screen asks for.
    /// </summary>
    public class frmMain : WTForm, IWTMainForm
    {
        private readonly MenuStrip menu = new MenuStrip();
        private readonly IAccessProviderFactory rights = new RoleRightAccessProviderFactory();

        public frmMain()
        {
            Name = nameof(frmMain);
            Text = WTForms.DefaultMessageHeader;
            IsMdiContainer = true;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new System.Drawing.Size(1024, 768);
            MainMenuStrip = menu;
            Controls.Add(menu);
            // |= keeps a cancel set by another handler, and closing is refused while CanBeClosed
            // is false.
            FormClosing += (sender, e) => e.Cancel |= !CanBeClosed;

            AddScreen("Users", "Roles", () => DrabeRel.GetInstance<frmRoles>(), rights.Get("Administration"));
            AddScreen("Users", "Change password", () => DrabeRel.GetInstance<ChangePassword>(), rights.Get("ChangePWD"), true);
            AddScreen("Master data", "Materials", () => MaterialForm.GetInstance());
            AddScreen("Master data", "Job master", () => DrabeRel.GetInstance<frmJobMaster>());
        }

        private void AddScreen(string menuName, string screenName, Func<Form> createScreen, IAccessProvider access = null, bool isDialog = false)
        {
            // Entries with the same menuName share one menu, placed where its first screen was
            // added.
            var menuItem = menu.Items.OfType<ToolStripMenuItem>().FirstOrDefault(item => item.Text == menuName);
            if (menuItem == null)
                menu.Items.Add(menuItem = new ToolStripMenuItem(menuName));
            var screenItem = menuItem.DropDownItems.Add(screenName, null, (sender, e) =>
            {
                // createScreen runs on every click.
                var screen = createScreen();
                // A dialog screen must be a WTForm, or the cast throws InvalidCastException.
                if (isDialog)
                    ((WTForm)screen).ShowDialog(this);
                else
                    screen.Show();
            });
            // Without an access provider, the entry stays enabled.
            SetupAccessByAction(access ?? AlwaysAllowed, isAllowed => screenItem.Enabled = isAllowed);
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
