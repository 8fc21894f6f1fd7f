/*
 * Implements the dashboard test contract for WCF callers. Login returns the first client settings
 * recorded by any test action of the current view model, or null when none has recorded any.
 * GetVersion reads the running assembly's version, and GetPakageDownloadAddress returns the
 * application's configured address. Logout and Ping do nothing beyond completing the call.
 */
using System.Reflection;
using System.Linq;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Models.ForDashboard
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = false)]
    public class DashboardService : IDashboardServiceTest
    {
        public ClientSettings Login()
        {
            // The cast throws if the current view model is not a DashboardViewModel.
            var vm = (DashboardViewModel)ApplicationViewModel.Instance.CurrentViewModel;
            var dashboardSettings = vm.TestActions.FirstOrDefault(x => x.ClientSettings.Any());
            if (dashboardSettings != null)
            {
                return dashboardSettings.ClientSettings.First();
            }
            else
            {
                return null;
            }

        }

        public void Logout()
        {
        }

        public void Ping()
        {
        }

        public string GetVersion()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            return version != null ? version.ToString() : string.Empty;
        }

        public string GetPakageDownloadAddress()
        {
            return App.EcAddress;
        }
    }
}
