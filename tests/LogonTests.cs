using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalviDex.Base;
using Xunit;

namespace GalviDex.Tests
{
    [Collection("App")]
    public class LogonTests
    {
        /// <summary>
        /// Shown modelessly so the test can fill and click it. The second argument is the number of
        /// failed tries after which the dialog closes, as the second test shows.
        /// </summary>
        static WinUserLogonForm ShowLogon(int maxAttempts, bool showWarning)
        {
            var form = new WinUserLogonForm("", maxAttempts, showWarning, new FormTranslator(DrabeRel.WTLang, null));
            form.Show();
            return form;
        }

        /// <summary>
        /// Fills the dialog's boxes and clicks OK, as the user does.
        /// </summary>
        static void Attempt(WinUserLogonForm form, string user, string password)
        {
            form.Controls["txt_Username"].Text = user;
            form.Controls["txt_Password"].Text = password;
            ((Button)form.Controls["btn_OK"]).PerformClick();
            // Lets messages queued by the click run, such as closing the form or showing a message
            // box, before its state is checked.
            Application.DoEvents();
        }

        [Fact]
        public void TheSignedInWindowsAccountLogsOn()
        {
            var form = ShowLogon(3, false);
            Attempt(form, Environment.UserName, "any password");

            Assert.True(form.IsLogonSuccessful);
            Assert.Equal("", form.ErrorMessage);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AnUnknownUserIsWarnedAndRefusedUntilTheAttemptsAreUsedUp()
        {
            var form = ShowLogon(2, true);
            // One message box is expected for each failed try. Each is answered with OK and its
            // text is recorded in Shown.
            using (var boxes = new MessageBoxAnswers("OK", "OK"))
            {
                Attempt(form, "no-such-user", "secret");
                Assert.False(form.IsLogonSuccessful);
                Assert.Equal(new Win32Exception(1326).Message, form.ErrorMessage); // ERROR_LOGON_FAILURE
                Assert.True(form.Visible);

                Attempt(form, "no-such-user", "secret");
                Assert.False(form.IsLogonSuccessful);
                // The second failure uses up both attempts, so the dialog disposes itself without
                // a successful logon.
                Assert.True(form.IsDisposed);
                Assert.Equal(2, boxes.Shown.Count);
                Assert.EndsWith(": Either username or password is not valid", boxes.Shown[1]);
            }
        }
    }
}
