/*
 * Drives the whole setup window through private fields and simulated clicks. A relative path is
 * refused on the path page. A full install writes 56 files, lists its progress and, after 完成,
 * stores the folder in the registry. A cancel in the middle of copying either removes the files or
 * keeps the install running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Setup1.MyTextBox;
using Xunit;

namespace Setup1.Tests
{
    /// <summary>
    /// The path page, the install that ExportSoft does for the install page, 完成 and cancel.
    /// </summary>
    public class InstallTests : FormTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own GUID-named folder
        /// under the temp path.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "Setup1Tests", Guid.NewGuid().ToString());

        public InstallTests()
        {
            SetKey(FrameworkKey, "Install", 1);
        }

        /// <summary>
        /// The wizard on the path page, with text typed into the path box.
        /// </summary>
        private SetupMainForm OnPathPage(string path)
        {
            SetupMainForm form = ShowWizard();
            Agree(form);
            // Setting Text raises SelectForm's TextChanged, so StepFactory.SystemPath takes the
            // value just as if it had been typed.
            Field<TextBox>(Page(form), "textPath").Text = path;
            return form;
        }

        [Fact]
        public void ARelativePathIsRefused()
        {
            SetupMainForm form = OnPathPage("MelrorixEditor");
            // Message boxes raised by the next click are answered OK, and their text is collected
            // for the assertion below.
            List<string> messages = AnswerMessageBoxes(DialogResult.OK);

            Field<Button>(form, "btn_Next").PerformClick();

            Assert.Equal(new[] { "安装路径不正确！" }, messages);
            Assert.IsType<SelectForm>(Page(form));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void InstallWritesEveryFileAndFinishWritesTheConfig(bool vcInstalled)
        {
            if (vcInstalled)
            {
                SetKey(VCRedistKey, "Installed", 1);
            }
            SetupMainForm form = OnPathPage(folder);
            Button next = Field<Button>(form, "btn_Next");

            next.PerformClick();
            InstallForm install = (InstallForm)Page(form);
            // btn_Next stays disabled while the worker copies. PumpUntil keeps processing messages
            // until the button is enabled again, and the test treats that as the end of the
            // install.
            Assert.False(next.Enabled);
            PumpUntil(() => next.Enabled);

            string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
            Assert.Equal(56, files.Length);
            foreach (string file in new[] { "MelrorixEditor.exe", "logo.png", "NLog.config", @"DB/MelrorixData.dll", @"DB/Template/批量新增.xlsx", @"x86/SQLite.Interop.dll", @"x64/SG.Security.dll" })
            {
                Assert.True(File.Exists(Path.Combine(folder, file)), file);
            }
            Assert.Equal("Newtonsoft.Json", AssemblyName.GetAssemblyName(Path.Combine(folder, "Newtonsoft.Json.dll")).Name);
            ListBox.ObjectCollection infos = Field<ListBox>(install, "listInfo").Items;
            // One entry precedes the 56 file entries, so infos[56] is the last file. Without the
            // runtime two more entries follow, for example 1 + 56 + 2 = 59, with the failure text
            // at index 58.
            Assert.Equal(1 + 56 + (vcInstalled ? 0 : 2), infos.Count);
            Assert.Equal("SQLite_Interop_64.dll", infos[56]);
            if (!vcInstalled)
            {
                Assert.StartsWith("VC++ Runtime 安装失败", (string)infos[58]);
            }
            ProgressBar progress = Field<ProgressBar>(install, "progressInstall");
            Assert.Equal(progress.Maximum, progress.Value);

            next.PerformClick();
            Assert.IsType<CompleteForm>(Page(form));
            Assert.Equal("完成", next.Text);
            // The second click, now labelled 完成, closes the wizard and must leave the chosen
            // folder under ConfigKey.
            next.PerformClick();

            Assert.True(form.IsDisposed);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConfigKey))
            {
                Assert.Equal(folder, key.GetValue("MelrorixEditorPath"));
            }
            Assert.False((bool)CallProgram("IsNotInstalled"));
            Directory.Delete(folder, true);
        }

        [Theory]
        [InlineData(DialogResult.OK)]
        [InlineData(DialogResult.Cancel)]
        public void CancelDuringTheInstallDeletesTheFilesOrStays(DialogResult answer)
        {
            // Holds the install after its first file, so that the cancel comes in the middle.
            ManualResetEvent hold = new ManualResetEvent(false);
            ManualResetEvent held = new ManualResetEvent(false);
            bool complete = false;
            // Runs on the worker thread. After the first file it signals held and blocks on hold,
            // so the cancel arrives while copying is stopped midway.
            InstallDelegate holdAfterFirstFile = (s, e) =>
            {
                if (e.InstallInfo == "MelrorixEditor.exe")
                {
                    held.Set();
                    hold.WaitOne();
                }
            };
            InstallDelegate completed = (s, e) => complete = true;
            ExportSoft.GetInstance().InstallEvent += holdAfterFirstFile;
            ExportSoft.GetInstance().InstallCompleteEvent += completed;
            try
            {
                SetupMainForm form = OnPathPage(folder);
                Field<Button>(form, "btn_Next").PerformClick();
                // WaitOne(0) only polls, so the UI thread keeps pumping messages instead of
                // blocking while the worker reaches the first file.
                PumpUntil(() => held.WaitOne(0));
                // Queued before the click, so the message box it raises is answered with the
                // test's choice.
                AnswerMessageBoxes(answer);

                Field<Button>(form, "btn_cancel").PerformClick();

                if (answer == DialogResult.OK)
                {
                    Assert.True(form.IsDisposed);
                    Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
                }
                else
                {
                    Assert.True(form.Visible);
                    Assert.IsType<InstallForm>(Page(form));
                    Assert.True(File.Exists(Path.Combine(folder, "MelrorixEditor.exe")));
                }
            }
            finally
            {
                // Releasing the worker and waiting for the complete event lets the export end
                // before the handlers are removed from the shared singleton and the folder is
                // deleted, so nothing carries into the next test.
                hold.Set();
                PumpUntil(() => complete);
                ExportSoft.GetInstance().InstallEvent -= holdAfterFirstFile;
                ExportSoft.GetInstance().InstallCompleteEvent -= completed;
                Directory.Delete(folder, true);
            }
        }
    }
}
