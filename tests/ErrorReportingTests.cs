using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Components;
using Xunit;

namespace GalviDex.Tests
{
    /// <summary>
    /// Answers the modal message boxes that the code under test opens: a timer on the test thread
    /// finds each new box among the open forms, records "caption: text" and clicks the next button
    /// of the given list (by its text). A box without the next answer among its buttons is closed.
    /// </summary>
    public sealed class MessageBoxAnswers : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        readonly Queue<string> buttons;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        Form last;

        public MessageBoxAnswers(params string[] buttonTexts)
        {
            buttons = new Queue<string>(buttonTexts);
            timer.Tick += (_, __) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != last && f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                last = box;
                Shown.Add(box.Text + ": " + box.GetType().GetProperty("UIAMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                string text = buttons.Count > 0 ? buttons.Dequeue() : null;
                var button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == text);
                if (button != null)
                    button.PerformClick();
                else
                    box.Close();
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }

    [Collection("App")]
    public class ErrorReportingTests
    {
        static readonly Exception Error = new InvalidOperationException("outer", new ArgumentException("inner cause"));

        /// <summary>
        /// The program's run of its main window.
        /// </summary>
        class App : Platform.LanriNorApp
        {
            public static void Run(Form window) => RunMainWindow(window);
        }

        /// <summary>
        /// A timer's tick throws while a window runs as the program runs its main window, with the
        /// program's handler on Application.ThreadException; the report comes before (WTIsReady false)
        /// or after the program is ready, then the window runs on until it is closed. The open forms
        /// record and refuse the application's exit request, so the test host keeps running.
        /// </summary>
        static bool HandleRequestsExit(bool wtIsReady, out List<string> shown, params string[] answers)
        {
            bool exitRequested = false;
            FormClosingEventHandler refuseExit = (_, e) =>
            {
                if (e.CloseReason == CloseReason.ApplicationExitCall)
                    e.Cancel = exitRequested = true;
            };
            var temp = TempSettings.GetInstance();
            bool wasReady = temp.WTIsReady;
            temp.WTIsReady = wtIsReady;
            using (var window = new Form())
            using (var tick = new System.Windows.Forms.Timer { Interval = 1 })
            using (var boxes = new MessageBoxAnswers(answers))
            {
                ThreadExceptionEventHandler report = new WTAppExceptionHandler("Something failed.").OnUIThreadException;
                report += (_, __) => window.BeginInvoke((Action)window.Close);
                tick.Tick += (_, __) => { tick.Stop(); throw Error; };
                window.Show();
                var forms = Application.OpenForms.Cast<Form>().ToList();
                forms.ForEach(f => f.FormClosing += refuseExit);
                Application.ThreadException += report;
                tick.Start();
                App.Run(window);
                Application.ThreadException -= report;
                forms.ForEach(f => f.FormClosing -= refuseExit);
                temp.WTIsReady = wasReady;
                shown = boxes.Shown;
            }
            return exitRequested;
        }

        [Fact]
        public void UnhandledExceptionShowsItsMessagesThenTheDetailsWhichGoToTheClipboard()
        {
            // Under Mono the box keeps its own captions: OK stands for "Yes", Cancel for "=>Clipboard".
            Assert.False(HandleRequestsExit(false, out var shown, "OK", "Cancel"));

            Assert.Equal(2, shown.Count);
            Assert.StartsWith(WTForms.DefaultMessageHeader + ": Something failed.\n\nouter\ninner cause\n\nDo you want", shown[0]);
            Assert.Equal("Detailed Error:: " + Error, shown[1]);
            string version = typeof(WTForms).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
            Assert.Equal($"{version}\n\n{Error}", Clipboard.GetText());
        }

        [Fact]
        public void AbortEndsTheProgramAndNoGoesOnWithoutDetails()
        {
            Assert.True(HandleRequestsExit(false, out var shown, "Cancel"));
            Assert.Single(shown);

            // No is offered once the program is ready.
            Assert.False(HandleRequestsExit(true, out shown, "No"));
            Assert.Single(shown);
        }

        [Fact]
        public void ErrorMessageBoxOffersTheDetailsOnlyForAnException()
        {
            using (var boxes = new MessageBoxAnswers("OK", "OK", "Cancel"))
            {
                Assert.Equal(DialogResult.OK, WTForms.ShowErrorMessageBox("Plain message"));
                Assert.Equal(DialogResult.OK, WTForms.ShowErrorMessageBox(Error));
                Assert.Equal(WTForms.DefaultMessageHeader + ": Plain message", boxes.Shown[0]);
                Assert.StartsWith(WTForms.DefaultMessageHeader + ": outer\n\nouter\ninner cause", boxes.Shown[1]);
                Assert.Equal(3, boxes.Shown.Count);
            }
            Assert.Equal($"{WTForms.DefaultMessageHeader}\n\n{Error}", Clipboard.GetText());
        }
    }
}
