/*
 * Contract, exposed under the name DashboardStreamServiceTest, for checking whether downloads from
 * and uploads to the awarding body are possible and moving test data as streams.
 */
using System.IO;
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [ServiceContract(Namespace = "http://assessment.example/DashboardStreamServiceTest/2012/07", Name="DashboardStreamServiceTest")]
    public interface IEcStreamServiceTest
    {
        [OperationContract]
        bool CanDownloadFromAwardingBody();

        [OperationContract]
        bool CanUploadToAwardingBody();

        [OperationContract]
        Stream TestDownload();

        [OperationContract]
        bool TestUpload(Stream data);

        [OperationContract]
        bool ReportTestCompletion();

        [OperationContract]
        void PingEcStreamService();
    }
}
