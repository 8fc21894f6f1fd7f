/*
 * Builds one ClientSettings snapshot of the local machine for a client type by filling it step by
 * step. Memory and OS name come from WMI. An installed copy's version and folder come from the
 * current user's registry, falling back to N/A. Domain, machine name and runtime version come
 * last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using Microsoft.Win32;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public class ClientSettingsHelper
    {
        public static ClientSettings GetSistemInfo(ClientType clientType)
        {
            // ScanType is the localized ScanType format with the client type as its argument; Scan
            // holds the bare enum name.
            var clientSettings = new ClientSettings {ScanType = string.Format(LocExtension.GetResourceByKey("ScanType"), clientType), Scan = clientType.ToString()};
            PopulateMemoryInfo(clientSettings);
            PopulateOsInfo(clientSettings);
            PopulateDomainNameInfo(clientSettings);
            PopulateDomainNameInfo(clientSettings);
            GetPreviouslyInstalledVersion(clientSettings, clientType.ToString());
            GetComputerName(clientSettings);
            PopulateNetFrameworkVersion(clientSettings);

            return clientSettings;
        }

        private static void PopulateMemoryInfo(ClientSettings settings)
        {
            var query = new WqlObjectQuery("select * from Win32_PhysicalMemory");
            using (var searcher = new ManagementObjectSearcher(query))
            using (var modules = searcher.Get())
            {
                // Converts each module's capacity from bytes to whole gigabytes by integer
                // division before adding. Two 8 GiB modules give 16, while a 512 MiB module adds
                // 0.
                var size = modules.Cast<ManagementObject>().Aggregate<ManagementObject, ulong>(0, (current, mo) => current + ((ulong)mo.Properties["Capacity"].Value / 1024 / 1024 / 1024));
                settings.InstalledMemory = size;
            }
        }

        private static void PopulateOsInfo(ClientSettings settings)
        {
            var osQuery = new WqlObjectQuery("select * from win32_OperatingSystem");
            var osName = string.Empty;
            using (var searcher = new ManagementObjectSearcher(osQuery))
            using (var systems = searcher.Get())
            foreach (var queryObj in systems.Cast<ManagementObject>())
            {
                var name = queryObj["name"].ToString();
                // Keeps only the text before the first '|'; if several OS objects are returned,
                // the last one wins.
                var splitName = name.Split('|');

                osName = splitName[0];
                var sp = (ushort)queryObj["ServicePackMajorVersion"];
                // A service pack is appended only above 0 and with no space, for example name
                // followed by SP1.
                if (sp > 0)
                {
                    osName += "SP" + sp;
                }
            }

            settings.WindowsOs = osName;
        }

        private static void PopulateDomainNameInfo(ClientSettings settings)
        {
            settings.DomainName = BaseServiceHost.GetFqdn();
        }

        private static void GetPreviouslyInstalledVersion(ClientSettings settings, string clientType)
        {
            settings.PreviousVersion = "N/A";
            settings.ApplicationPath = "N/A";

            // The subkey is named after the client type's enum name; no key means no previous
            // install is reported.
            var key = Registry.CurrentUser.OpenSubKey($"Software\\Evsanor\\{clientType}");
            if (key == null)
            {
                return;
            }

            var installDir = (string)key.GetValue("WIXUI_INSTALLDIR");
            key.Dispose();
            // The key is already disposed here. A missing or absent folder leaves both fields at
            // N/A.
            if (string.IsNullOrWhiteSpace(installDir) || !Directory.Exists(installDir))
            {
                return;
            }

            var files = Directory.GetFiles(installDir, "*.exe");
            if (files.Length == 0)
            {
                return;
            }

            // The version comes from the first .exe in the listing, so with several executables
            // the result depends on listing order.
            var versionInfo = FileVersionInfo.GetVersionInfo(files[0]);
            settings.PreviousVersion = versionInfo.ProductVersion;
            settings.ApplicationPath = installDir;
        }

        private static void GetComputerName(ClientSettings settings)
        {
            settings.ComputerName = Environment.MachineName;
        }

        private static void PopulateNetFrameworkVersion(ClientSettings settings)
        {
            settings.NetFrameworkVersion = Environment.Version.ToString();
        }
    }
}
