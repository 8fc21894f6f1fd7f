/*
 * Checks that the dashboard and ECS services answer with the settings of the mode on top of
 * ApplicationViewModel's stack. RunWithSettings fills a mode with actions and pushes it. Each
 * service must return that exact ClientSettings object, and each pop restores the main screen
 * before the next mode is pushed.
 */
using CYTENIA.Advance.TDP.DT.Models.ForDashboard;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;
using Xunit;

namespace DiagnosticTool.Tests
{
    public class ServiceTests
    {
        private static ClientSettings RunWithSettings(CommonViewModel mode)
        {
            // "Scan type: " + mode uses the mode's ToString.
            var settings = new ClientSettings { ComputerName = "host-01", ScanType = "Scan type: " + mode };
            var action = new TestConnectivityViewModel { ActionName = "Check system info", ActionResult = true };
            action.ClientSettings.Add(settings);
            // This action carries no settings and comes first, so the expected settings are not in
            // the first action of the list.
            mode.TestActions.Add(new TestConnectivityViewModel { ActionName = "Check .NET", ActionResult = true });
            mode.TestActions.Add(action);
            ApplicationViewModel.Instance.PushViewModel(mode);
            return settings;
        }

        [Fact]
        public void ServicesAnswerWithTheSettingsOfTheCurrentRun()
        {
            var app = ApplicationViewModel.Instance;
            // The main screen sits at the bottom of the stack so each later pop returns to it.
            app.PushViewModel(new MainViewModel(System.DateTime.Now));

            var dashboardSettings = RunWithSettings(new DashboardViewModel());
            Assert.Same(dashboardSettings, new DashboardService().Login());
            // Pops the dashboard mode so that the ECS mode, not the dashboard, is current for the
            // next check.
            app.PopViewModel();

            var ecsSettings = RunWithSettings(new EcsViewModel());
            Assert.Same(ecsSettings, new EcDashboardServiceTest().PingDashboard());
            app.PopViewModel();
        }
    }
}
