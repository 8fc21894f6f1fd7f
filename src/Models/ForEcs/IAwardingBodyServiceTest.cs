using System;
using System.CodeDom.Compiler;
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs {

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="Cytenia.Advance.Tdp.ExamCentreService.Communication.Proxies.IAwardingBodyService")]
    public interface IAwardingBodyServiceTest {
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/Login", ReplyAction="http://tempuri.org/IAwardingBodyService/LoginResponse")]
        LoginResult Login();
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/GetAvailableOrders", ReplyAction="http://tempuri.org/IAwardingBodyService/GetAvailableOrdersResponse")]
        OrderListResult GetAvailableOrders(long centreId, System.DateTime beginExamDate, System.DateTime endExamDate);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/GetOrder", ReplyAction="http://tempuri.org/IAwardingBodyService/GetOrderResponse")]
        OrderDetailsResult GetOrder(long orderId);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/GetPackageDownloadToken", ReplyAction="http://tempuri.org/IAwardingBodyService/GetPackageDownloadTokenResponse")]
        FileTokenResult GetPackageDownloadToken(long orderNumber);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/ConfirmPackageDownloaded", ReplyAction="http://tempuri.org/IAwardingBodyService/ConfirmPackageDownloadedResponse")]
        void ConfirmPackageDownloaded(long orderNumber);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/GetUploadAnswersToken", ReplyAction="http://tempuri.org/IAwardingBodyService/GetUploadAnswersTokenResponse")]
        FileTokenResult GetUploadAnswersToken(long orderNumber, long learnerNumber);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/ConfirmAnswersUploaded", ReplyAction="http://tempuri.org/IAwardingBodyService/ConfirmAnswersUploadedResponse")]
        void ConfirmAnswersUploaded(long orderNumber, long learnerNumber);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/UpdateExamInfo", ReplyAction="http://tempuri.org/IAwardingBodyService/UpdateExamInfoResponse")]
        void UpdateExamInfo(ExamInfoDto examinfo);
        
        [OperationContractAttribute(Action="http://tempuri.org/IAwardingBodyService/ReportTestCompletion", ReplyAction="http://tempuri.org/IAwardingBodyService/ReportTestCompletionResponse")]
        void ReportTestCompletion(long centreId);
    }
}
