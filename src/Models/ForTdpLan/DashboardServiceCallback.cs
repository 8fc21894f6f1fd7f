/*
 * Implements IDashboardServiceCallback with empty methods, so each start, pause, stop and
 * remaining-time call does nothing.
 */
using CYTENIA.Advance.TDP.DT.Models.ForDashboard;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    public class DashboardServiceCallback : IDashboardServiceCallback
    {
        public void PauseTest()
        {

        }

        public void StartTest()
        {

        }

        public void StopTest()
        {

        }

        public void UpdateRaminingTime(int additionalTime)
        {

        }
    }
}
