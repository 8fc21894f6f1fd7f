/*
 * Sessionful WCF contract for the dashboard service, with IDashboardServiceCallback as its duplex
 * callback.
 */
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Models.ForDashboard
{
    [ServiceContract(CallbackContract = typeof(IDashboardServiceCallback), SessionMode = SessionMode.Required, Namespace="http://assessment.example/Dashboard/2012/07")]
    public interface IDashboardServiceTest
    {
        /// <summary>
        /// Login must open the session and returns the client's settings; Logout closes it one-way,
        /// so the caller does not wait for a reply.
        /// </summary>
        [OperationContract(IsInitiating = true, IsTerminating = false)]
        ClientSettings Login();

        [OperationContract(IsInitiating = false, IsTerminating = true, IsOneWay = true)]
        void Logout();

        [OperationContract(IsOneWay=true)]
        void Ping();

        [OperationContract]
        string GetVersion();

        [OperationContract]
        string GetPakageDownloadAddress();
    }
}
