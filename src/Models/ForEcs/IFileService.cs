namespace CYTENIA.Advance.TDP.DT.Models.ForEcs {
    using System.CodeDom.Compiler;
    using System.IO;
    using System.ServiceModel;
    

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="Cytenia.Advance.Tdp.ExamCentreService.Communication.Proxies.IFileService")]
    public interface IFileService {
        
        [OperationContractAttribute(Action="http://tempuri.org/IFileService/Upload", ReplyAction="http://tempuri.org/IFileService/UploadResponse")]
        FileUploadResult Upload(FileUploadRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IFileService/Download", ReplyAction="http://tempuri.org/IFileService/DownloadResponse")]
        FileDownloadResult Download(FileDownloadRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IFileService/TestDownload", ReplyAction="http://tempuri.org/IFileService/TestDownloadResponse")]
        Stream TestDownload();
        
        [OperationContractAttribute(Action="http://tempuri.org/IFileService/TestUpload", ReplyAction="http://tempuri.org/IFileService/TestUploadResponse")]
        bool TestUpload(Stream data);
    }
}
