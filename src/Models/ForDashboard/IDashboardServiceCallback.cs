/*
 * One-way WCF callbacks by which the dashboard service starts, stops or pauses a test and sends
 * extra remaining time.
 */
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForDashboard
{
    public interface IDashboardServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void StartTest();

        [OperationContract(IsOneWay = true)]
        void StopTest();

        [OperationContract(IsOneWay = true)]
        void PauseTest();

        [OperationContract(IsOneWay = true)]
        void UpdateRaminingTime(int additionalTime);
    }
}
