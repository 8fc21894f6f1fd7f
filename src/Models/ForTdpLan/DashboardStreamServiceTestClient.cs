using System.Diagnostics;
using System.IO;
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class DashboardStreamServiceTestClient : ClientBase<DashboardStreamServiceTest>, DashboardStreamServiceTest
    {        
        public DashboardStreamServiceTestClient()
        {
        }
        
        public DashboardStreamServiceTestClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public DashboardStreamServiceTestClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DashboardStreamServiceTestClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public DashboardStreamServiceTestClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public bool CanDownloadFromAwardingBody()
        {
            return base.Channel.CanDownloadFromAwardingBody();
        }
        
        public bool CanUploadToAwardingBody()
        {
            return base.Channel.CanUploadToAwardingBody();
        }
        
        public System.IO.Stream TestDownload()
        {
            return base.Channel.TestDownload();
        }
        
        public bool TestUpload(System.IO.Stream data)
        {
            return base.Channel.TestUpload(data);
        }
        
        public bool ReportTestCompletion()
        {
          return Channel.ReportTestCompletion();
        }
        
        public void PingEcStreamService()
        {
            Channel.PingEcStreamService();
        }
    }
}
