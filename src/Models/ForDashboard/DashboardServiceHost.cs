/*
 * Builds the WCF host for the dashboard test service, which the base class's Start opens and Stop
 * closes. It exposes one TCP endpoint on port 52221 at this machine's fully qualified name, plus
 * UDP discovery so clients can find the service by probing instead of typing its address.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForDashboard
{
    public sealed class DashboardServiceHost : BaseServiceHost
    {
        protected override void InitServiceHost()
        {
            // Security is off, and both the receive timeout and the reliable-session inactivity
            // timeout are one day, so idle connections are kept that long.
            var ecServiceBinding = new NetTcpBinding(SecurityMode.None)
                                       {
                                           ReceiveTimeout = new TimeSpan(1, 0, 0, 0),
                                           ReliableSession = { Ordered = true, InactivityTimeout = new TimeSpan(1, 0, 0, 0) }
                                       };
            var serviceAddress = new Uri(string.Format("net.tcp://{0}:52221/DashboardTest", GetFqdn()));
                                      
            var dashboardHost = new ServiceHost(typeof (DashboardService), serviceAddress);
            // An empty relative address places the contract endpoint at the base address itself.
            dashboardHost.AddServiceEndpoint(typeof (IDashboardServiceTest), ecServiceBinding, string.Empty);

            // The discovery behavior and the UDP endpoint work together; without either one,
            // probes would not find the service.
            var serviceDiscovery = new ServiceDiscoveryBehavior();
            dashboardHost.Description.Behaviors.Add(serviceDiscovery);
            dashboardHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());

            ServiceHost = dashboardHost;
        }

        protected override string ServiceName
        {
            get { return "DashboardServiceHost"; }
        }
    }
}
