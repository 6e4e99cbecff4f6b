using System;
using System.IO;
using Microsoft.Win32;

namespace Setup1.MyTextBox
{
    /// <summary>
    /// The wizard's pages after the licence page, in order.
    /// </summary>
    public enum Step
    {
        Notice,
        SelectInfo,
        Install,
        Complete
    }

    /// <summary>
    /// The order of the wizard's pages and what the setup has chosen: the install folder, the
    /// language of the installed program and whether the install is complete.
    /// </summary>
    public static class StepFactory
    {
        public static string SystemPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "MelrorixEditor");

        public static bool InstallComplete { get; set; }

        /// <summary>
        /// The language that LanguageForm chose, as its list shows it.
        /// </summary>
        public static string Language { get; set; } = "简体中文";

        /// <summary>
        /// Notice, SelectInfo, Install, Complete; Complete stays.
        /// </summary>
        public static Step GetNextStep(Step step)
        {
            switch (step)
            {
                case Step.Notice:
                    return Step.SelectInfo;
                case Step.SelectInfo:
                    return Step.Install;
                default:
                    return Step.Complete;
            }
        }

        /// <summary>
        /// True when SystemPath is a full path whose drive exists; false for an empty or relative
        /// path.
        /// </summary>
        public static bool DriveAlive()
        {
            return Path.IsPathRooted(SystemPath) && Directory.Exists(Path.GetPathRoot(SystemPath));
        }

        /// <summary>
        /// Records the install for the next start: Program.IsNotInstalled reads MelrorixEditorPath.
        /// </summary>
        public static void WriteConfig()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MelrorixEditor"))
            {
                key.SetValue("MelrorixEditorPath", SystemPath);
                key.SetValue("Language", Language);
            }
        }
    }
}
