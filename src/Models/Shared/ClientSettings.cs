/*
 * Carries one machine's setup (OS, framework and plugin versions, domain, memory, paths, name and
 * scan results) as a WCF data contract. Entries nest: HostsSettings holds further ClientSettings,
 * such as the server entry the dashboard check adds under the local one. Equality and hashing use
 * only ComputerName and ScanType, so two entries for the same machine and scan type match in lists
 * and hashed collections even when their other fields differ.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
   [DataContract(Namespace = "http://vendor.example/Dashboard/2012/07")]
   public class ClientSettings
   {
      public ClientSettings()
      {
         // Starting with an empty list lets HasSubItems and Add work on a new instance.
         HostsSettings = new List<ClientSettings>();
      }

        [DataMember]
      public string WindowsOs { get; set; }

        [DataMember]
      public string NetFrameworkVersion { get; set; }

        [DataMember]
      public string WmpVersion { get; set; }

        [DataMember]
      public string FlashVersion { get; set; }

        [DataMember]
      public string DomainName { get; set; }

      [DataMember]
      public ulong InstalledMemory { get; set; }

        [DataMember]
      public string ApplicationPath { get; set; }

        [DataMember]
      public string PreviousVersion { get; set; }

        [DataMember]
      public string ComputerName { get; set; }

        [DataMember]
      public string ScanType { get; set; }

        [DataMember]
        public string Scan { get; set; }
        [DataMember]
        public string IdsFound { get; set; }

        [DataMember]
      public List<ClientSettings> HostsSettings { get; set; }

      public bool HasSubItems
      {
         get { return HostsSettings.Count > 0; }
      }

      public bool WrongComputerName
      {
         // True unless the name is dot-separated labels of letters and digits, with hyphens only
         // inside a label; for example, pc-01.lab passes, while pc_01 and -pc fail.
         get { return !Regex.IsMatch(ComputerName, @"^(([a-zA-Z0-9]|[a-zA-Z0-9][a-zA-Z0-9\-]*[a-zA-Z0-9])\.)*([A-Za-z0-9]|[A-Za-z0-9][A-Za-z0-9\-]*[A-Za-z0-9])$"); }
      }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ClientSettings))
            {
                return false;
            }

            string computerName = ((ClientSettings)obj).ComputerName;
            string scanType = ((ClientSettings)obj).ScanType;
            // string.Equals treats two nulls as equal, so two entries that both lack a name and
            // scan type are equal.
            return string.Equals(computerName, ComputerName) && string.Equals(scanType, ScanType);
        }

        public override int GetHashCode()
        {
            // Null fields hash as empty strings, so equal objects always give equal hashes, as
            // hashed collections require.
            return (ComputerName ?? string.Empty).GetHashCode() ^ (ScanType ?? string.Empty).GetHashCode();
        }
   }
}
