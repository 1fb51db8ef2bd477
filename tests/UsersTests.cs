using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Business.Interfaces;
using GalviDex.Models;
using GalviDex.Platform;
using GalviDex.Platform.Controls;
using GalviDex.Platform.UserAccess;
using GalviDex.Platform.WTEntities;
using Xunit;
using static GalviDex.Tests.Ui;

namespace GalviDex.Tests
{
    /// <summary>
    /// Works the modal dialogs that the code under test opens, in the order they appear: a timer
    /// hands each new visible form (message boxes aside) to the next action. A failed action
    /// closes its dialog and is thrown again by Dispose.
    /// </summary>
    public sealed class DialogActions : IDisposable
    {
        public readonly List<Form> Shown = new List<Form>();
        readonly Queue<Action<Form>> actions;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread whenever messages are pumped, including
        /// inside a modal dialog's loop. That is what lets it reach a dialog while ShowDialog has
        /// not returned.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 50 };
        ExceptionDispatchInfo failure;

        public DialogActions(params Action<Form>[] actions)
        {
            this.actions = new Queue<Action<Form>>(actions);
            // Forms already open at construction are never handed to an action.
            var before = Application.OpenForms.Cast<Form>().ToList();
            timer.Tick += (_, __) =>
            {
                // Message boxes are left to MessageBoxAnswers. Each form is handed over only once.
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name != "MessageBoxForm" && !before.Contains(f) && !Shown.Contains(f));
                // Once the actions run out, further forms are left alone.
                if (form == null || this.actions.Count == 0)
                    return;
                Shown.Add(form);
                try { this.actions.Dequeue()(form); }
                catch (Exception e) { failure = failure ?? ExceptionDispatchInfo.Capture(e); form.Close(); }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // The timer stops before the rethrow, so no action runs afterwards. The failure keeps
            // its original stack trace.
            timer.Dispose();
            failure?.Throw();
        }
    }

    [Collection("App")]
    public class UsersTests
    {
        static readonly WTDataProvider WTDP = DrabeRel.WTDP;
        static IUserService Users => DrabeRel.GetInstance<IUserService>();
        static IRoleService Roles => DrabeRel.GetInstance<IRoleService>();

        static void Click(Control parent, string button) { Find<Button>(parent, button).PerformClick(); Application.DoEvents(); }
        static void Type(Control parent, string box, string text) => Find<TextBox>(parent, box).Text = text;
        /// <summary>
        /// FindStringExact returns -1 when nothing matches, and index -1 clears the selection.
        /// </summary>
        static void Select(ListBox list, string text) { list.SelectedIndex = list.FindStringExact(text); Application.DoEvents(); }
        /// <summary>
        /// This is the text as the list shows it, with marks such as "* Admin" or "! ad_user".
        /// </summary>
        static List<string> Items(ListBox list) => list.Items.Cast<object>().Select(list.GetItemText).ToList();

        /// <summary>
        /// Clicks the main window's menu entry, as the user opens a screen; a dialog returns when closed.
        /// </summary>
        static void ClickMenu(string entry)
        {
            WTForms.MainAppForm.Show();
            MenuEntry(entry).PerformClick();
            Application.DoEvents();
        }

        static T OpenFromMenu<T>(string entry) where T : Form
        {
            ClickMenu(entry);
            // Last picks the newest form of that type.
            return Application.OpenForms.OfType<T>().Last();
        }

        static AppUser NewUser(string name, string password)
        {
            // AddUser returns null on success and a result object on failure, e.g. one with
            // PasswordsMismatch set.
            Assert.Null(Users.AddUser(new AddUserModel { Name = name, NewPassword = password, PasswordRepeat = password }));
            return AppUser.GetUserByName(WTDP, name);
        }

        static AppUserRole NewRole(string name)
        {
            Roles.AddRole(new RolesAddModel { Name = name });
            return AppUserRole.GetRoleByName(WTDP, name);
        }

        static List<string> RightsOf(string role) => AppUserRole.GetRoleByName(WTDP, role).AppUserRights.Select(r => r.Name).OrderBy(n => n).ToList();

        [Fact]
        public void ADatabaseUserLogsOnAtTheStartWithItsPasswordAndGetsTheRightsOfItsRole()
        {
            var user = NewUser("logon_user", "secret");
            var role = NewRole("logon_role");
            var rights = new RoleRightModel { SelectedRole = new RoleItemModel { UserRoleId = role.UserRoleId }, Parts_R = true };
            Roles.AddRemoveRoleRight(nameof(RoleRightModel.Parts_R), rights);
            Roles.AddUserToRole(rights.SelectedRole, new UserItemModel { AppUserId = user.AppUserId });

            // The start's logon with "-u logon_user": the user has a password, so the dialog asks for it.
            LanriNorApp.Arguments.user = "logon_user";
            string message = null;
            AppUser loggedOn;
            try
            {
                using (new DialogActions(logon =>
                {
                    // The first box is the user name and the second the password, in the dialog's
                    // control order.
                    var boxes = logon.Controls.OfType<TextBox>().ToList();
                    Assert.Equal("logon_user", boxes[0].Text);
                    boxes[1].Text = "wrong";
                    logon.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    // The error text is read before the retry replaces it.
                    message = logon.Controls.OfType<Label>().Last().Text;
                    Assert.True(logon.Visible);
                    boxes[1].Text = "secret";
                    logon.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                }))
                    loggedOn = (AppUser)typeof(LanriNorApp).GetMethod("LogOn", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { LocalSettings.GetInstance() });
            }
            finally
            {
                LanriNorApp.Arguments.user = "Admin";
            }

            Assert.Equal("Either username or password is not valid", message);
            Assert.Equal(user.AppUserId, loggedOn.AppUserId);
            Assert.True(loggedOn.GetRight("Parts_R"));
            Assert.False(loggedOn.GetRight("Administration"));
            // The controls' access follows the rights of the user logged on (Admin, whose role has them all).
            var providers = new RoleRightAccessProviderFactory();
            Assert.True(providers.Get("Administration").IsAllowed);
            Assert.False(providers.Get("NoSuchRight").IsAllowed);
        }

        [Fact]
        public void TheRolesScreenAddsARoleWithItsRightsGivesItAMemberAndDeletesUserAndRole()
        {
            var screen = OpenFromMenu<frmRoles>("Roles");
            var roles = Find<ListBox>(screen, "lstRoles");
            var available = Find<ListBox>(screen, "lstUsers");
            var members = Find<ListBox>(screen, "lstUsersToRole");

            // New... asks for the name, then opens the rights editor on the new role.
            using (new DialogActions(
                add => { Type(add, "txtRoleName", "Night Shift"); Click(add, "btnOK"); },
                rights => { Assert.Equal("night_shift", Find<ListBox>(rights, "lstRoles").Text); Click(rights, "btnClose"); }))
                Click(screen, "btnNew");
            Assert.Contains("night_shift", Items(roles));

            using (new DialogActions(add => { Type(add, "txtName", "night_worker"); Type(add, "txtNewPwd", "pw"); Type(add, "txtRepeatPwd", "pw"); Click(add, "btnOK"); }))
                Click(screen, "btnUNew");
            Assert.Contains("night_worker", Items(available));

            Select(roles, "night_shift");
            Select(available, "night_worker");
            Click(screen, "btnAdd");
            Assert.Equal(new[] { "night_worker" }, Items(members));
            Assert.DoesNotContain("night_worker", Items(available));

            Select(members, "night_worker");
            Click(screen, "btnRemove");
            Assert.Empty(Items(members));

            using (new MessageBoxAnswers("Yes"))
                Click(screen, "btnDelete");
            Assert.DoesNotContain("night_shift", Items(roles));
            Assert.Null(AppUserRole.GetRoleByName(WTDP, "night_shift"));

            Select(available, "night_worker");
            using (new MessageBoxAnswers("Yes"))
                Click(screen, "btnUDelete");
            Assert.DoesNotContain("night_worker", Items(available));
            Assert.Null(AppUser.GetUserByName(WTDP, "night_worker"));
            screen.Close();
        }

        [Fact]
        public void TheAdminsRoleAndTheAdminUserAreProtectedAndTheRightsEditorNeedsALicence()
        {
            NewRole("guests");
            var screen = OpenFromMenu<frmRoles>("Roles");
            var roles = Find<ListBox>(screen, "lstRoles");
            var members = Find<ListBox>(screen, "lstUsersToRole");

            Select(roles, "admins");
            using (var boxes = new MessageBoxAnswers("OK"))
            {
                Click(screen, "btnDelete");
                // The refusal shows exactly one message box, and the role stays.
                Assert.Single(boxes.Shown);
            }
            Assert.Contains("admins", Items(roles));

            Select(members, "* Admin");
            Click(screen, "btnRemove");
            // Removing Admin from admins is refused.
            Assert.Contains("* Admin", Items(members));

            // Admin may not be set to log on only through Windows.
            using (new DialogActions(change => { Assert.False(Find<CheckBox>(change, "chkNoLogin").Enabled); Click(change, "btnCancel"); }))
                Click(screen, "btnRUChange");

            Select(roles, "guests");
            Select(Find<ListBox>(screen, "lstUsers"), "* Admin");
            using (var boxes = new MessageBoxAnswers("OK"))
            {
                Click(screen, "btnUDelete");
                Assert.Single(boxes.Shown);
            }
            Assert.NotNull(AppUser.GetUserByName(WTDP, "Admin"));

            // A double click on a role opens the rights editor only with a licence.
            int before = Application.OpenForms.Count;
            // The protected handler is called through reflection, since there is no method to
            // simulate a double click.
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(roles, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
            Application.DoEvents();
            Assert.Equal(before, Application.OpenForms.Count);
            // No licence is valid here, which is why no form opened.
            Assert.False(WTLicenseProxy.IsToolLibraryLicenseValid || WTLicenseProxy.IsCNCArchiveLicenseValid);
            screen.Close();
        }

        [Fact]
        public void TheRightsEditorStoresACheckedRightWithTheRightsItImplies()
        {
            var role = NewRole("editors");
            var editor = DrabeRel.GetInstance<frmRoleRights>();
            // This must be set before Show, which selects the role.
            editor.initSelectedRole = role.UserRoleId;    // as the double click on a role does
            editor.Show();
            Application.DoEvents();
            Assert.Equal("editors", Find<ListBox>(editor, "lstRoles").Text);

            var partsND = Find<CheckBox>(editor, "cbxPartsND");
            // Checking a box writes the right at once; Parts_ND brings Parts_R and Parts_W with
            // it.
            partsND.Checked = true;
            Assert.Equal(new[] { "Parts_ND", "Parts_R", "Parts_W" }, RightsOf("editors"));
            Assert.False(Find<CheckBox>(editor, "cbxPartsR").Enabled);

            // "All off" clears the visible tab, the parent before the rights it implies.
            Find<CheckBox>(editor, "cbxCAMs").Checked = true;
            Click(editor, "btnAllOff");
            Assert.Empty(RightsOf("editors"));

            // With an editor logged on, the main window's entries follow the rights of the role.
            var admin = WTTechApplication.appUser;
            Roles.AddUserToRole(new RoleItemModel { UserRoleId = role.UserRoleId }, new UserItemModel { AppUserId = NewUser("editor", "pw").AppUserId });
            // The editor's checkboxes change the role live, and the menu follows the logged-on
            // user's rights.
            StartedApp.LogOnAs(AppUser.GetUserByName(WTDP, "editor"));
            try
            {
                Find<CheckBox>(editor, "cbxChangePWD").Checked = true;
                Assert.True(MenuEntry("Change password").Enabled);
                Assert.False(MenuEntry("Roles").Enabled);
                Find<CheckBox>(editor, "cbxChangePWD").Checked = false;
                Assert.False(MenuEntry("Change password").Enabled);
            }
            finally
            {
                // Admin is restored for the other tests, and the rights read during the editor's
                // logon are flushed.
                StartedApp.LogOnAs(admin);
                AppUserRightsContextProxy.FlushAll();
            }

            // The admins role keeps its Administration right.
            Select(Find<ListBox>(editor, "lstRoles"), "admins");
            Assert.True(Find<CheckBox>(editor, "cbxAdministration").Checked);
            Assert.False(Find<CheckBox>(editor, "cbxAdministration").Enabled);
            editor.Close();
        }

        [Fact]
        public void AUserAddedOnTheRolesScreenLogsOnWithItsPassword()
        {
            var screen = OpenFromMenu<frmRoles>("Roles");
            using (new DialogActions(add =>
            {
                Type(add, "txtName", "new_user");
                Type(add, "txtNewPwd", "pw");
                Type(add, "txtRepeatPwd", "other");
                // OK stays disabled while the two passwords differ.
                Assert.False(Find<Button>(add, "btnOK").Enabled);
                Type(add, "txtRepeatPwd", "pw");
                Click(add, "btnOK");
            }))
                Click(screen, "btnUNew");

            Assert.Contains("new_user", Items(Find<ListBox>(screen, "lstUsers")));
            Assert.True(AppUser.GetUserByName(WTDP, "new_user").IsPasswordValid("pw"));
            screen.Close();
        }

        [Fact]
        public void AddingAUserWithoutLoginOrUnderATakenNameOrWithDifferingPasswords()
        {
            var screen = OpenFromMenu<frmRoles>("Roles");
            using (var boxes = new MessageBoxAnswers("OK"))
            using (new DialogActions(add =>
            {
                Type(add, "txtName", "Admin");
                Click(add, "btnOK");
                // A name that is already taken gives one message box, and the dialog stays open.
                Assert.Single(boxes.Shown);
                Assert.True(add.Visible);

                Type(add, "txtName", "ad_user");
                Type(add, "txtNewPwd", "pw");
                Type(add, "txtRepeatPwd", "pw");
                Find<CheckBox>(add, "chkNoLogin").Checked = true;
                // Checking "no login" clears the password box and makes it read-only.
                Assert.Equal("", Find<TextBox>(add, "txtNewPwd").Text);
                Assert.True(Find<TextBox>(add, "txtNewPwd").ReadOnly);
                Click(add, "btnOK");
            }))
                Click(screen, "btnUNew");
            // "! " marks a user who may not log on.
            Assert.Contains("! ad_user", Items(Find<ListBox>(screen, "lstUsers")));
            screen.Close();

            // The service rejects differing passwords without adding the user.
            var mismatch = Users.AddUser(new AddUserModel { Name = "mismatch_user", NewPassword = "a", PasswordRepeat = "b" });
            Assert.True(mismatch.PasswordsMismatch);
            Assert.Null(AppUser.GetUserByName(WTDP, "mismatch_user"));
        }

        [Fact]
        public void TheUserLoggedOnChangesItsPasswordAfterGivingTheOldOne()
        {
            var admin = WTTechApplication.appUser;
            try
            {
                using (var dialogs = new DialogActions(form => { Type(form, "txtNewPwd", "pw1"); Type(form, "txtRepeatPwd", "pw1"); Click(form, "btnCancel"); }))
                {
                    ClickMenu("Change password");
                    Assert.False(dialogs.Shown.Single().Visible);
                }
                // Admin's password starts empty, and Cancel leaves it so.
                Assert.True(AppUser.GetUserByName(WTDP, "Admin").IsPasswordValid(""));

                using (new DialogActions(form =>
                {
                    Type(form, "txtOldPwd", "wrong");
                    Type(form, "txtNewPwd", "pw1");
                    Type(form, "txtRepeatPwd", "pw1");
                    Click(form, "btnOk");
                    // A wrong old password keeps the dialog open and shows the mismatch label.
                    Assert.True(form.Visible);
                    Assert.True(Find<Label>(form, "lblPWDNoMatch").Visible);
                    Assert.True(AppUser.GetUserByName(WTDP, "Admin").IsPasswordValid(""));

                    // The empty string is Admin's real old password.
                    Type(form, "txtOldPwd", "");
                    Click(form, "btnOk");
                }))
                    ClickMenu("Change password");
                Assert.True(AppUser.GetUserByName(WTDP, "Admin").IsPasswordValid("pw1"));
            }
            finally
            {
                // This restores Admin's empty password for the other tests.
                admin.PHash = admin.CreatePasswordHash("");
                admin.DBUpdate();
            }
        }

        [Fact]
        public void ChangingAnotherUserSetsItsPasswordOrForbidsItsLogon()
        {
            NewUser("shift_worker", "old");
            var screen = OpenFromMenu<frmRoles>("Roles");
            var available = Find<ListBox>(screen, "lstUsers");
            Select(Find<ListBox>(screen, "lstRoles"), "admins");

            Select(available, "shift_worker");
            using (new DialogActions(change =>
            {
                Assert.Equal("shift_worker", Find<TextBox>(change, "txtUserName").Text);
                Find<CheckBox>(change, "chkChangePwd").Checked = true;
                Type(change, "txtNewPwd", "new");
                Type(change, "txtRepeatPwd", "new");
                Click(change, "btnOk");
            }))
                Click(screen, "btnUChange");
            Assert.True(AppUser.GetUserByName(WTDP, "shift_worker").IsPasswordValid("new"));

            Select(available, "shift_worker");
            using (new DialogActions(change => { Find<CheckBox>(change, "chkNoLogin").Checked = true; Click(change, "btnOk"); }))
                Click(screen, "btnUChange");
            Assert.Contains("! shift_worker", Items(available));
            // Forbidding the logon also makes the password that was just set invalid.
            Assert.False(AppUser.GetUserByName(WTDP, "shift_worker").IsPasswordValid("new"));
            screen.Close();
        }
    }
}
