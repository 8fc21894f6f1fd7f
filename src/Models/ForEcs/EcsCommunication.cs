using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="FileUploadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FileUploadRequest
    {
        [MessageHeader(Namespace="http://tempuri.org/")]
        public string PermissionToken;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
        
        public FileUploadRequest()
        {
        }
        
        public FileUploadRequest(string PermissionToken, System.IO.Stream DataStream)
        {
            this.PermissionToken = PermissionToken;
            this.DataStream = DataStream;
        }
    }
    
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="FileUploadResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FileUploadResult
    {
        [MessageHeader(Namespace="http://tempuri.org/")]
        public bool IsSuccess;
        
        public FileUploadResult()
        {
        }
        
        public FileUploadResult(bool IsSuccess)
        {
            this.IsSuccess = IsSuccess;
        }
    }
    
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="FileDownloadRequest", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FileDownloadRequest
    {
        
        [MessageHeader(Namespace="http://tempuri.org/")]
        public string PermissionToken;
        
        public FileDownloadRequest()
        {
        }
        
        public FileDownloadRequest(string PermissionToken)
        {
            this.PermissionToken = PermissionToken;
        }
    }
    
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="FileDownloadResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FileDownloadResult
    {
        [MessageHeader(Namespace="http://tempuri.org/")]
        public bool IsSuccess;
        
        [MessageHeader(Namespace="http://tempuri.org/")]
        public long Lenght;
        
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
        
        public FileDownloadResult()
        {
        }
        
        public FileDownloadResult(bool IsSuccess, long Lenght, System.IO.Stream DataStream)
        {
            this.IsSuccess = IsSuccess;
            this.Lenght = Lenght;
            this.DataStream = DataStream;
        }
    }
    
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public partial class FileServiceClient : ClientBase<IFileService>, IFileService
    {    
        public FileServiceClient()
        {
        }
        
        public FileServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public FileServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public FileServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public FileServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        FileUploadResult IFileService.Upload(FileUploadRequest request)
        {
            return base.Channel.Upload(request);
        }
        
        public bool Upload(string PermissionToken, System.IO.Stream DataStream)
        {
            FileUploadRequest inValue = new FileUploadRequest();
            inValue.PermissionToken = PermissionToken;
            inValue.DataStream = DataStream;
            FileUploadResult retVal = ((IFileService)(this)).Upload(inValue);
            return retVal.IsSuccess;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        FileDownloadResult IFileService.Download(FileDownloadRequest request)
        {
            return base.Channel.Download(request);
        }
        
        public bool Download(string PermissionToken, out long Lenght, out System.IO.Stream DataStream)
        {
            FileDownloadRequest inValue = new FileDownloadRequest();
            inValue.PermissionToken = PermissionToken;
            FileDownloadResult retVal = ((IFileService)(this)).Download(inValue);
            Lenght = retVal.Lenght;
            DataStream = retVal.DataStream;
            return retVal.IsSuccess;
        }
        
        public System.IO.Stream TestDownload()
        {
            return base.Channel.TestDownload();
        }
        
        public bool TestUpload(System.IO.Stream data)
        {
            return base.Channel.TestUpload(data);
        }
    }
}
