/*
 * Sets up the WCF host for the EcDashboardServiceTest service over net.tcp on port 52222 at the
 * address from GetFqdn, and makes it findable through UDP discovery. Before handing the host to
 * the base class, each endpoint binding that has a reliable session is rebuilt so it can queue
 * more pending channels.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    sealed class EcDashboardServiceHost : BaseServiceHost
    {
        protected override void InitServiceHost()
        {
            // SecurityMode.None leaves the transport unsecured; the ordered reliable session added
            // here is what the loop below looks for and tunes.
            var netTcpBinding = new NetTcpBinding(SecurityMode.None) { ReliableSession = { Enabled = true, Ordered = true } };
            var uriNetTcp = new Uri(string.Format("net.tcp://{0}:52222/EcDashboardServiceTest", GetFqdn()));
            var serviceHost = new ServiceHost(typeof(EcDashboardServiceTest), uriNetTcp);
            serviceHost.AddServiceEndpoint(typeof(IEcDashboardServiceTest), netTcpBinding, string.Empty);
            serviceHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
            serviceHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());
            // NetTcpBinding exposes no MaxPendingChannels setting, so each binding holding a
            // reliable-session element is rebuilt as a CustomBinding with that limit set to 128;
            // the UDP discovery binding has no such element and is left unchanged.
            foreach (var serviceEndpoint in serviceHost.Description.Endpoints)
            {
                var elements = serviceEndpoint.Binding.CreateBindingElements();
                var reliableSessionBindingElement = elements.Find<ReliableSessionBindingElement>();
                if (reliableSessionBindingElement != null)
                {
                    reliableSessionBindingElement.MaxPendingChannels = 128;
                    // CreateBindingElements returns a separate collection, so the raised limit
                    // only applies through this new binding; timeouts, name and namespace are
                    // copied so it otherwise matches the original.
                    var modifiedBinding = new CustomBinding(elements)
                    {
                        CloseTimeout = serviceEndpoint.Binding.CloseTimeout,
                        OpenTimeout = serviceEndpoint.Binding.OpenTimeout,
                        ReceiveTimeout = serviceEndpoint.Binding.ReceiveTimeout,
                        SendTimeout = serviceEndpoint.Binding.SendTimeout,
                        Name = serviceEndpoint.Binding.Name,
                        Namespace = serviceEndpoint.Binding.Namespace,
                    };
                    serviceEndpoint.Binding = modifiedBinding;
                }
            }
            ServiceHost = serviceHost;
        }
        protected override string ServiceName
        {
            get
            {
                return "EcDashboardServiceHost";
            }
        }
    }
}
