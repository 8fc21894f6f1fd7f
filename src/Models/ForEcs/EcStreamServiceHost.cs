/*
 * Builds an unsecured, streamed net.tcp host for the EcStreamServiceTest contract on port 52222 of
 * this machine's fully qualified name, records its address in App.EcAddress and hands the host to
 * the base class through ServiceHost.
 */
using System;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    internal sealed class EcStreamServiceHost : BaseServiceHost
    {
        protected override void InitServiceHost()
        {
            var netTcpBinding = new NetTcpBinding(SecurityMode.None)
            {
                TransferMode = TransferMode.Streamed,
                MaxReceivedMessageSize = 100000000
            };

            var baseAddress = new Uri(string.Format("net.tcp://{0}:52222/EcStreamTest",
                GetFqdn()));

            var serviceHost = new ServiceHost(typeof (EcStreamServiceTest), baseAddress);
            // The empty relative address puts the endpoint at the base address itself, which is
            // the value copied into App.EcAddress.
            serviceHost.AddServiceEndpoint(typeof (IEcStreamServiceTest), netTcpBinding, string.Empty);
            App.EcAddress = baseAddress.OriginalString;
            ServiceHost = serviceHost;
        }

        protected override string ServiceName
        {
            get { return "EcStreamServiceHost"; }
        }
    }
}
