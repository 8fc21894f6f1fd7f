using CYTENIA.Advance.TDP.DT.Models.ForDashboard;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using Xunit;

namespace DiagnosticTool.Tests
{
    // Under Mono a run stops where it first reaches WPF's Application (the results list or the
    // status bar), before any service is opened.
    public class RunTests
    {
        [Fact]
        public void DashboardTestIsRunningOnceStarted()
        {
            var testing = new DashboardConfigTesting();
            Assert.False(testing.TestRunning);
            testing.Start("net.tcp://localhost:1/EcDashboardServiceTest", null);
            Assert.True(testing.TestRunning);
        }

        [Fact]
        public void EcsToggleStartsTheServerThenStopsIt()
        {
            var ecs = new EcsViewModel();
            ecs.ToggleEcs.Execute(null);
            Assert.Equal("Stop ECS", ecs.TooltipText);
            Assert.True(ecs.TestRunning);

            ecs.ToggleEcs.Execute(null);
            Assert.Equal("Start ECS", ecs.TooltipText);
            Assert.False(ecs.TestRunning);
        }
    }
}
