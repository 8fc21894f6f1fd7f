/*
 * Dashboard-facing test service, one instance per session. It returns the first host settings
 * found among the ECS view model's test actions, and the stream service address held by the
 * application.
 */
using System.Linq;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, Namespace = "http://evsanor.com/EcDashboardServiceTest/2012/07")]
    public class EcDashboardServiceTest : IEcDashboardServiceTest
    {
        public ClientSettings PingDashboard()
        {
            var ecsViewModel = (EcsViewModel)ApplicationViewModel.Instance.CurrentViewModel;

            // Only the first action with settings is used, and only its first entry. A null result
            // means no action has produced settings yet.
            var systemInfoAction = ecsViewModel.TestActions.FirstOrDefault(x => x.ClientSettings.Any());

            if (systemInfoAction != null)
            {
                return systemInfoAction.ClientSettings.FirstOrDefault();
            }
            return null;
        }

        public string GetEcStreamServiceAddress()
        {
            return App.EcAddress;
        }
    }
     
}
