/*
 * Round-trips test actions through InfoSerializer and checks what comes back. The first test
 * writes a successful action and a failed one to a temp file and reads them back, checking the
 * nested host settings and the failure message. The second test checks two rules. An empty list
 * writes no file. A blank file name falls back to a file named after the client type in the
 * current directory, which Deserialize reads when given a null name.
 */
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace DiagnosticTool.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// One successful action with one settings entry, which itself holds one nested host entry,
        /// so nesting two levels deep is exercised.
        /// </summary>
        private static TestConnectivityViewModel SystemInfoAction()
        {
            var settings = new ClientSettings { ComputerName = "tdp-01", ScanType = "Scan type: TDP", WindowsOs = "Windows 10" };
            settings.HostsSettings.Add(new ClientSettings { ComputerName = "dashboard-01", ScanType = "Scan type: Dashboard" });
            var action = new TestConnectivityViewModel { ActionName = "Check system info", ActionResult = true };
            action.ClientSettings.Add(settings);
            return action;
        }

        [Fact]
        public void ExportWritesTheActionsWithTheirSettingsAndReadsThemBack()
        {
            var file = Path.GetTempFileName();
            var failed = new TestConnectivityViewModel { ActionName = "Connect to ECS", ActionResult = false, Message = "Unable to connect" };

            InfoSerializer.Serialize(new List<TestConnectivityViewModel> { SystemInfoAction(), failed }, ClientType.TDP, file);
            var read = InfoSerializer.Deserialize(ClientType.TDP, file);

            Assert.Equal(2, read.Count);
            var settings = Assert.Single(read[0].ClientSettings);
            Assert.Equal("Windows 10", settings.WindowsOs);
            Assert.Equal("dashboard-01", Assert.Single(settings.HostsSettings).ComputerName);
            // The failed action has no settings, so reading it back must keep ActionResult false
            // and its Message text.
            Assert.Equal(false, read[1].ActionResult);
            Assert.Equal("Unable to connect", read[1].Message);
            File.Delete(file);
        }

        [Fact]
        public void EmptyRunWritesNothingAndABlankNameFallsBackToTheClientType()
        {
            var fallback = Path.Combine(Environment.CurrentDirectory, "ECC.xml");
            // Clears any ECC.xml left by an earlier run so the next assertion sees only this
            // call's effect; File.Delete does nothing when the file is absent.
            File.Delete(fallback);

            // A whitespace-only name counts as blank, so the target would be ECC.xml.
            InfoSerializer.Serialize(new List<TestConnectivityViewModel>(), ClientType.ECC, " ");
            Assert.False(File.Exists(fallback));

            InfoSerializer.Serialize(new List<TestConnectivityViewModel> { SystemInfoAction() }, ClientType.ECC, " ");
            // The null name must resolve to the same fallback file that the second Serialize
            // wrote.
            Assert.Single(InfoSerializer.Deserialize(ClientType.ECC, null));
            File.Delete(fallback);
        }
    }
}
