using System;
using System.Diagnostics;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginResult", Namespace="http://schemas.datacontract.org/2004/07/Cytenia.Advance.Tdp.Service.ServiceCon" +
        "tracts.AwardingBody")]
    public class LoginResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long CentreIdField;
        
        private string UserFullNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long CentreId {
            get {
                return this.CentreIdField;
            }
            set {
                this.CentreIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserFullName {
            get {
                return this.UserFullNameField;
            }
            set {
                this.UserFullNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderListResult", Namespace="http://schemas.datacontract.org/2004/07/Cytenia.Advance.Tdp.Service.ServiceCon" +
        "tracts.AwardingBody")]
    public class OrderListResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long[] OrdersIdsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long[] OrdersIds {
            get {
                return this.OrdersIdsField;
            }
            set {
                this.OrdersIdsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderDetailsResult", Namespace="http://schemas.datacontract.org/2004/07/Cytenia.Advance.Tdp.Service.ServiceCon" +
        "tracts.AwardingBody")]
    public class OrderDetailsResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime ExamDateField;
        
        private int LearnersCountField;
        
        private long OrderIdField;
        
        private long OrderNumberField;
        
        private bool PackageAvailableField;
        
        private bool PackageCreatedField;
        
        private bool PackageDownloadedField;
        
        private int RoomsCountField;
        
        private string UnitCodeField;
        
        private string UnitNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExamDate {
            get {
                return this.ExamDateField;
            }
            set {
                this.ExamDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LearnersCount {
            get {
                return this.LearnersCountField;
            }
            set {
                this.LearnersCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long OrderId {
            get {
                return this.OrderIdField;
            }
            set {
                this.OrderIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PackageAvailable {
            get {
                return this.PackageAvailableField;
            }
            set {
                this.PackageAvailableField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PackageCreated {
            get {
                return this.PackageCreatedField;
            }
            set {
                this.PackageCreatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool PackageDownloaded {
            get {
                return this.PackageDownloadedField;
            }
            set {
                this.PackageDownloadedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RoomsCount {
            get {
                return this.RoomsCountField;
            }
            set {
                this.RoomsCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitCode {
            get {
                return this.UnitCodeField;
            }
            set {
                this.UnitCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitName {
            get {
                return this.UnitNameField;
            }
            set {
                this.UnitNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileTokenResult", Namespace="http://schemas.datacontract.org/2004/07/Cytenia.Advance.Tdp.Service.ServiceCon" +
        "tracts.AwardingBody")]
    public class FileTokenResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string TokenField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Token {
            get {
                return this.TokenField;
            }
            set {
                this.TokenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExamInfoDto", Namespace="http://schemas.datacontract.org/2004/07/Cytenia.Advance.Tdp.Service.ServiceCon" +
        "tracts")]
    public class ExamInfoDto : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int ExamStatusField;
        
        private LearnerInfoDto[] LearnersField;
        
        private long OrderNumberField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ExamStatus {
            get {
                return this.ExamStatusField;
            }
            set {
                this.ExamStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LearnerInfoDto[] Learners {
            get {
                return this.LearnersField;
            }
            set {
                this.LearnersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                this.OrderNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LearnerInfoDto", Namespace="http://schemas.datacontract.org/2004/07/Cytenia.Advance.Tdp.Service.ServiceCon" +
        "tracts")]
    public class LearnerInfoDto : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool AnswersUploadedField;
        
        private System.DateTime ExamStartedField;
        
        private string InvigilatorNameField;
        
        private bool IsAbsentField;
        
        private long LearnerNumberField;
        
        private int RemainingTimeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool AnswersUploaded {
            get {
                return this.AnswersUploadedField;
            }
            set {
                this.AnswersUploadedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ExamStarted {
            get {
                return this.ExamStartedField;
            }
            set {
                this.ExamStartedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InvigilatorName {
            get {
                return this.InvigilatorNameField;
            }
            set {
                this.InvigilatorNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAbsent {
            get {
                return this.IsAbsentField;
            }
            set {
                this.IsAbsentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long LearnerNumber {
            get {
                return this.LearnerNumberField;
            }
            set {
                this.LearnerNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RemainingTime {
            get {
                return this.RemainingTimeField;
            }
            set {
                this.RemainingTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AwardingBodyServiceClient : System.ServiceModel.ClientBase<IAwardingBodyServiceTest>, IAwardingBodyServiceTest {
        
        public AwardingBodyServiceClient() {
        }
        
        public AwardingBodyServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AwardingBodyServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AwardingBodyServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AwardingBodyServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public LoginResult Login() {
            return base.Channel.Login();
        }
        
        public OrderListResult GetAvailableOrders(long centreId, System.DateTime beginExamDate, System.DateTime endExamDate) {
            return base.Channel.GetAvailableOrders(centreId, beginExamDate, endExamDate);
        }
        
        public OrderDetailsResult GetOrder(long orderId) {
            return base.Channel.GetOrder(orderId);
        }
        
        public FileTokenResult GetPackageDownloadToken(long orderNumber) {
            return base.Channel.GetPackageDownloadToken(orderNumber);
        }
        
        public void ConfirmPackageDownloaded(long orderNumber) {
            base.Channel.ConfirmPackageDownloaded(orderNumber);
        }
        
        public FileTokenResult GetUploadAnswersToken(long orderNumber, long learnerNumber) {
            return base.Channel.GetUploadAnswersToken(orderNumber, learnerNumber);
        }
        
        public void ConfirmAnswersUploaded(long orderNumber, long learnerNumber) {
            base.Channel.ConfirmAnswersUploaded(orderNumber, learnerNumber);
        }
        
        public void UpdateExamInfo(ExamInfoDto examinfo) {
            base.Channel.UpdateExamInfo(examinfo);
        }

        public void ReportTestCompletion(long centreId)
        {
            base.Channel.ReportTestCompletion(centreId);
        }
    }
}
