using System;
using System.CodeDom.Compiler;
using System.IO;
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan {
    
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://assessment.example/DashboardStreamServiceTest/2012/07", ConfigurationName="CYTENIA.Advance.Tdp.DT.Models.ForTdpLan.DashboardStreamServiceTest")]
    public interface DashboardStreamServiceTest {
        
        [OperationContractAttribute(Action="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/CanDownloadFromAwardingBody", ReplyAction="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/CanDownloadFromAwardingBodyResponse")]
        bool CanDownloadFromAwardingBody();
        
        [OperationContractAttribute(Action="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/CanUploadToAwardingBody", ReplyAction="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/CanUploadToAwardingBodyResponse")]
        bool CanUploadToAwardingBody();
        
        [OperationContractAttribute(Action="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/TestDownload", ReplyAction="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/TestDownloadResponse")]
        Stream TestDownload();
        
        [OperationContractAttribute(Action="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/TestUpload", ReplyAction="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/TestUploadResponse")]
        bool TestUpload(Stream data);
        
        [OperationContractAttribute(Action="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/ReportTestCompletion", ReplyAction="http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/ReportTestCompletionResponse")]
        bool ReportTestCompletion();

        [OperationContractAttribute(Action = "http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/PingEcStreamService", ReplyAction = "http://assessment.example/DashboardStreamServiceTest/2012/07/DashboardStreamServiceTest" +
            "/PingEcStreamServiceResponse")]
        void PingEcStreamService();
    }
}
