using CYTENIA.Advance.TDP.DT.Models.ForTdpLan;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using System;
using System.Linq;
using Xunit;

namespace DiagnosticTool.Tests
{
    public class ManualHostTests
    {
        [Fact]
        public void TdpOffersToAddOnlyAWellFormedUnlistedHostAndSelectingItFillsTheField()
        {
            var tdp = new TdpViewModel();
            Assert.False(tdp.AddManual.CanExecute(null));
            Assert.False(tdp.TestConnectivity.CanExecute(null));

            tdp.UriPath = "bad host";
            Assert.False(tdp.AddManual.CanExecute(null));

            tdp.UriPath = "tdp-01.lab";
            Assert.True(tdp.AddManual.CanExecute(null));
            Assert.True(tdp.TestConnectivity.CanExecute(null));
            // AddManual.Execute marks its entry unavailable through a setter that calls WPF's
            // CommandManager, which Mono cannot load; the same entry is listed here instead.
            tdp.Add(new EndpointViewModel(new Uri("net.tcp://tdp-01.lab:52221/DashboardTest")));
            Assert.False(tdp.AddManual.CanExecute(null));

            Assert.False(tdp.Remove.CanExecute(null));
            tdp.UriPath = string.Empty;
            tdp.SelectedEndpoint = tdp.Endpoints[0];
            Assert.Equal("tdp-01.lab", tdp.UriPath);
            // Remove.Execute disposes the mode first, and Mono's WS-Discovery client does not
            // implement the CancelAsync that this calls.
            Assert.True(tdp.Remove.CanExecute(null));
        }

        [Fact]
        public void EndpointsKeepOneEntryPerHost()
        {
            var tdp = new TdpViewModel();
            tdp.Add(new EndpointViewModel(new Uri("net.tcp://host-a:52221/DashboardTest")));
            tdp.Add(new EndpointViewModel(new Uri("http://host-a:8080/other")));
            tdp.Add(new EndpointViewModel(new Uri("net.tcp://host-b:52221/DashboardTest")));
            Assert.Equal(new[] { "host-a", "host-b" }, tdp.Endpoints.Select(x => x.UriPath));
        }
    }
}
