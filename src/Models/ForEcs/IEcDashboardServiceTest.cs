/*
 * Sessionful contract for the EC dashboard service: a ping returning client settings, and a call
 * returning the stream service address.
 */
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [ServiceContract(SessionMode = System.ServiceModel.SessionMode.Required, Namespace = "http://assessment.example/EcDashboardServiceTest/2012/07")]
    public interface IEcDashboardServiceTest
    {
        [OperationContract]
        ClientSettings PingDashboard();

        [OperationContract]
        string GetEcStreamServiceAddress();
    }
}
