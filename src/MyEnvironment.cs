using Microsoft.Win32;

namespace Setup1
{
    /// <summary>
    /// .NET Framework 3.5, which the installed program needs: whether it is there, and where to
    /// download it.
    /// </summary>
    public static class MyEnvironment
    {
        public static string Dotnet3_5_DownloadAdress = "https://downloads.example/runtime/dotnetfx35.exe";

        public static bool CheckFramework()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v3.5"))
            {
                return null != key && key.GetValue("Install", 0).ToString() == "1";
            }
        }
    }
}
