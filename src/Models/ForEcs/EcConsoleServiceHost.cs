/*
 * Hosts EcConsoleServiceTest over net.tcp at this machine's fully qualified name on a fixed port.
 * It also advertises the service over UDP discovery, so clients can find it without a configured
 * address.
 */
using CYTENIA.Advance.TDP.DT.Utils;
using System;
using System.ServiceModel;
using System.ServiceModel.Discovery;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    sealed class EcConsoleServiceHost : BaseServiceHost
    {
        protected override void InitServiceHost()
        {
            var netTcpBinding = new NetTcpBinding(SecurityMode.None)
            {
                ReceiveTimeout = new TimeSpan(1, 0, 0, 0),
                ReliableSession = { Ordered = true, InactivityTimeout = new TimeSpan(1, 0, 0, 0) },
            };

            var baseAddress = new Uri(string.Format("net.tcp://{0}:52222/EcConsoleServiceTest", GetFqdn()));

            var serviceHost = new ServiceHost(typeof(EcConsoleServiceTest), baseAddress);

            // An empty relative address puts the endpoint at the base address itself. Its binding
            // must stay compatible with the one EccConfigTesting.Create uses.
            serviceHost.AddServiceEndpoint(typeof(IEcConsoleServiceTest), netTcpBinding, string.Empty);

            serviceHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());

            serviceHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());

            // Stored for the base class; this method only builds the host and does not open it.
            ServiceHost = serviceHost;
        }

        protected override string ServiceName
        {
            get { return "EcConsoleServiceHost"; }
        }
    }
}
