using System;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.ForDashboard;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    /// <summary>
    /// Helper class to create channels to the remote dashboard
    /// </summary>
    public static class DashboardCommunicationHelper
    {/// <summary>
        /// Creates a new connection channel with the ECS stream service
        /// </summary>
        public static IEcStreamServiceTest CreateStreamClient(string streamServiceAddress)
        {
            // Uses the same streamed settings and 100000000 byte limit as the host, so large
            // packages are not rejected on either side.
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                TransferMode = TransferMode.Streamed,
                MaxReceivedMessageSize = 100000000
            };

            var address = new EndpointAddress(streamServiceAddress);
            var factory = new ChannelFactory<IEcStreamServiceTest>(binding, address);
            return factory.CreateSingleChannel();
        }

        /// <summary>
        /// Create a new Dashboard Client object to a remote address
        /// </summary>
        /// <param name="callback">The callback instance implementation</param>
        /// <returns>The channel object to call the remote service</returns>
        public static IDashboardServiceTest CreateClient(string dashboardAddress, DashboardServiceCallback callback)
        {
            // Sets CloseTimeout and, as DashboardClient does, ReceiveTimeout to one day, so an idle
            // duplex channel is not faulted at the default receive timeout.
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                CloseTimeout = new TimeSpan(1, 0, 0, 0),
                ReceiveTimeout = new TimeSpan(1, 0, 0, 0),
                ReliableSession =
                {
                    Ordered = true,
                    InactivityTimeout = new TimeSpan(1 ,0 ,0 ,0)
                }
            };

            var address = new EndpointAddress(dashboardAddress);
            var context = new InstanceContext(callback);
            var factory = new DuplexChannelFactory<IDashboardServiceTest>(context, binding, address);
            return factory.CreateChannel();
        }
    }
}
