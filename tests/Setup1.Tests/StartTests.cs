/*
 * Drives Setup1's Program entry points through FormTest's reflection helpers. Each dialog is
 * answered by a WhenShown callback that is registered before the call that shows it. A shared
 * named semaphore links the tests: Main releases one count at exit, so a test either creates it
 * first with count 0 and takes the count back, or waits on it from another thread. The registry
 * values that StepFactory.WriteConfig writes decide whether Main asks the overwrite question
 * before the language form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Setup1.MyTextBox;
using Xunit;

namespace Setup1.Tests
{
    /// <summary>
    /// Program.Main and what it shows before the wizard: the network retry, the language, the
    /// overwrite question and the semaphore at exit.
    /// </summary>
    public class StartTests : FormTest
    {
        /// <summary>
        /// RunMain and the waiter test both rely on Main releasing a semaphore under exactly this
        /// name.
        /// </summary>
        private const string SemaphoreName = "MelrorixEditorSemaphore";

        /// <summary>
        /// Binds the Linux unshare call from libc, so the network test can only run where libc
        /// resolves.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int unshare(int flags);

        /// <summary>
        /// Runs Main, then takes back the count that it releases at exit, so that the next Main
        /// can release it again.
        /// </summary>
        private static void RunMain()
        {
            // The semaphore is created with initial count 0 and maximum 1, so it exists while Main
            // runs and Main's release lands on it. WaitOne(0) then puts the count back to 0
            // without blocking.
            using (Semaphore semaphore = new Semaphore(0, 1, SemaphoreName))
            {
                CallProgram("Main");
                semaphore.WaitOne(0);
            }
        }

        [Fact]
        public void WithoutNetworkRetryChecksAgainAndCancelEnds()
        {
            int shown = 0;
            // result starts true, so Assert.False proves that hasRun actually returned false.
            bool result = true;
            Exception error = null;
            // A new network namespace for this thread alone, with nothing but a loopback that is
            // down: LinkManager.Link.hasRun() sees no network here.
            Thread thread = new Thread(() =>
            {
                // Exceptions are stored rather than left to escape, because a failed assertion on
                // this extra thread would not fail the test by itself.
                try
                {
                    // 0x40000000 is CLONE_NEWNET. unshare returns 0 on success, and any other
                    // value, such as when creating the namespace is not permitted, fails here.
                    Assert.Equal(0, unshare(0x40000000));
                    // The first RetryForm gets Retry and the second gets Cancel. Reaching shown ==
                    // 2 therefore proves that hasRun checked again after Retry and stopped on
                    // Cancel.
                    WhenShown(f => f is RetryForm, f => Field<Button>(f, ++shown == 1 ? "btn_Retry" : "btn_Cancel").PerformClick());
                    result = (bool)CallProgram("hasRun");
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.Start();
            // Join makes shown, result and error final before the asserts read them.
            thread.Join();

            Assert.Null(error);
            Assert.Equal(2, shown);
            Assert.False(result);
        }

        [Fact]
        public void TheChosenLanguageReachesTheConfig()
        {
            WhenShown(f => f is LanguageForm, f =>
            {
                Field<ComboBox>(f, "comboLanguage").SelectedItem = "English";
                Field<Button>(f, "btn_OK").PerformClick();
            });
            // The callback above picks English and clicks OK while ShowDialog's modal loop runs.
            Assert.Equal(DialogResult.OK, new LanguageForm().ShowDialog());

            StepFactory.WriteConfig();

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConfigKey))
            {
                Assert.Equal("English", key.GetValue("Language"));
            }
        }

        [Theory]
        [InlineData(DialogResult.Yes, true)]
        [InlineData(DialogResult.No, false)]
        public void AfterAnInstallMainAsksBeforeOverwriting(DialogResult answer, bool languageShown)
        {
            // A non-empty SystemPath written to the config is what makes Main treat the software
            // as already installed.
            StepFactory.SystemPath = "/opt/MelrorixEditor";
            StepFactory.WriteConfig();
            // Records the text of every message box and answers each one with answer.
            List<string> questions = AnswerMessageBoxes(answer);
            bool shown = false;
            WhenShown(f => f is LanguageForm, f =>
            {
                shown = true;
                // Cancel on the language form ends Main, so RunMain returns.
                Field<Button>(f, "btn_Cancel").PerformClick();
            });

            RunMain();

            // Exactly one question is asked. Yes goes on to LanguageForm; No ends Main before it,
            // so shown stays false.
            Assert.Equal(new[] { "本地已安装该软件，是否覆盖？" }, questions);
            Assert.Equal(languageShown, shown);
        }

        [Fact]
        public void MainReleasesTheSemaphoreForAProcessWaitingOnIt()
        {
            bool released = false;
            using (Semaphore semaphore = new Semaphore(0, 1, SemaphoreName))
            {
                // OpenExisting on this thread gets a second handle to the same named semaphore, as
                // another process would.
                Thread waiter = new Thread(() =>
                {
                    using (Semaphore opened = Semaphore.OpenExisting(SemaphoreName))
                    {
                        // The 60-second limit makes the test fail rather than hang if Main never
                        // releases.
                        released = opened.WaitOne(TimeSpan.FromSeconds(60));
                    }
                });
                waiter.Start();
                WhenShown(f => f is LanguageForm, f => Field<Button>(f, "btn_Cancel").PerformClick());

                CallProgram("Main");
                // The waiter is joined before the creating handle is disposed.
                waiter.Join();
            }

            Assert.True(released);
        }
    }
}
