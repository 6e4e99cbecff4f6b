using System;

namespace Setup1
{
    public delegate void InstallDelegate(object sender, InstallEventArgs args);

    /// <summary>
    /// What ExportSoft reports: the step or file it has just done.
    /// </summary>
    public class InstallEventArgs : EventArgs
    {
        public string InstallInfo { get; set; }
    }
}
