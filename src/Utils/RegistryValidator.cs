/*
 * Reads HKEY_LOCAL_MACHINE to find installed component versions. A missing key gives an empty
 * string, or false for the .NET check.
 */
using Microsoft.Win32;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public static class RegistryValidator
    {
        public static string GetFlashVersion()
        {
            using (RegistryKey flashKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Macromedia\FlashPlayer"))
            {
                if (flashKey != null)
                {
                    // GetValue returns null when the key exists but the value does not, so callers
                    // can get null as well as an empty string.
                    return (string)flashKey.GetValue("CurrentVersion");
                }
            }

            return string.Empty;
        }

        public static string GetMPVersion()
        {
            // Used by the media player check, which reads the major version from this string.
            using (RegistryKey playerKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\MediaPlayer\PlayerUpgrade"))
            {
                if (playerKey != null)
                {
                    return (string)playerKey.GetValue("PlayerVersion");
                }
            }

            return string.Empty;
        }

        public static bool NetFramework4Exist()
        {
            // Checks only that the key exists, not any of the values under it; disposing a null
            // key is allowed by the using statement.
            using (RegistryKey netFramework = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                return netFramework != null;
            }
        }
    }
}
