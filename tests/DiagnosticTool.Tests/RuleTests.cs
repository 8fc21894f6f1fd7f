/*
 * Checks rules kept by ClientSettings and the mode view models. These are which computer names are
 * rejected, when two settings count as the same host, and how many steps each mode reports. None
 * of the tests touches a network or a file.
 */
using CYTENIA.Advance.TDP.DT.Models.ForDashboard;
using CYTENIA.Advance.TDP.DT.Models.ForEcc;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Models.ForTdpLan;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using Xunit;

// The tests share ApplicationViewModel's single instance and the one log package.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiagnosticTool.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ComputerNamesAreDotSeparatedLabelsWithInnerHyphens()
        {
            // Accepted names are dot-separated labels of letters and digits, with hyphens allowed
            // only inside a label; one character or several labels also pass. The name is passed
            // as the assertion message so a failure shows which case broke.
            foreach (var name in new[] { "pc-01.lab", "PC01", "a", "a.b.c" })
            {
                Assert.False(new ClientSettings { ComputerName = name }.WrongComputerName, name);
            }

            // Each rejected case breaks one rule: a leading or trailing hyphen, an empty label, an
            // underscore, a space, a trailing dot, or no name at all.
            foreach (var name in new[] { "-pc", "pc-", "pc..lab", "pc_01", "pc 01", "pc.", "" })
            {
                Assert.True(new ClientSettings { ComputerName = name }.WrongComputerName, name);
            }
        }

        [Fact]
        public void SettingsAreTheSameHostForTheSameComputerAndScanType()
        {
            // The two differ only in WindowsOs, so equality and the hash must ignore that field.
            var settings = new ClientSettings { ComputerName = "tdp-01", ScanType = "Scan type: TDP", WindowsOs = "Windows 7" };
            var again = new ClientSettings { ComputerName = "tdp-01", ScanType = "Scan type: TDP", WindowsOs = "Windows 10" };
            var owner = new ClientSettings();
            owner.HostsSettings.Add(settings);

            // Contains relies on Equals, so a different instance with the same name and scan type
            // is found.
            Assert.Contains(again, owner.HostsSettings);
            Assert.Equal(settings.GetHashCode(), again.GetHashCode());
            Assert.DoesNotContain(new ClientSettings { ComputerName = "tdp-01", ScanType = "Scan type: ECC" }, owner.HostsSettings);
            Assert.DoesNotContain(new ClientSettings { ComputerName = "tdp-02", ScanType = "Scan type: TDP" }, owner.HostsSettings);
            // Equals(null) must return false rather than throw.
            Assert.False(settings.Equals(null));
        }

        [Fact]
        public void EachModeCountsTheStepsItRuns()
        {
            // The counts are fixed per mode and must change along with any mode's list of steps.
            Assert.Equal(5, new DashboardViewModel().ActionsCount);
            Assert.Equal(4, new EccViewModel().ActionsCount);
            Assert.Equal(9, new TdpViewModel().ActionsCount);
            Assert.Equal(6, new EcsViewModel().ActionsCount);
        }
    }
}
