using System;
using Microsoft.Win32;

namespace Setup1
{
    public static class GetVCRedistVersion
    {
        /// <summary>
        /// True when the VC++ 2010 runtime of this process's bitness is installed.
        /// </summary>
        public static bool IfVC10Installed()
        {
            string name = String.Format(@"SOFTWARE\Microsoft\VisualStudio\10.0\VC\VCRedist\x{0}", Environment.Is64BitProcess ? 64 : 86);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(name))
            {
                return null != key && key.GetValue("Installed", 0).ToString() == "1";
            }
        }
    }
}
