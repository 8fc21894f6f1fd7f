/*
 * Service side of the console ping. It answers with this machine's ECS system information plus the
 * settings gathered by the ECS view model's test actions, and reports the executing assembly's
 * version.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Reflection;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;


namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [ServiceBehavior(Namespace = "http://evsanor.com/EcConsoleServiceTest/2012/07")]
    public class EcConsoleServiceTest : IEcConsoleServiceTest
    {
        public void Logout()
        {

        }

        public ClientSettings PingConsole()
        {
            // Requires the ECS view model to be the current one; any other view model makes this
            // cast throw.
            var ecsViewModel = (EcsViewModel)ApplicationViewModel.Instance.CurrentViewModel;
            var localSettings = ClientSettingsHelper.GetSistemInfo(ClientType.ECS);
            // Every action with at least one settings entry contributes all of its entries,
            // appended after the local host settings.
            ecsViewModel.TestActions
                .Where(x => x.ClientSettings.Any())
                .ForEach(x => localSettings.HostsSettings.AddRange(x.ClientSettings));
            return localSettings;
        }

        public string GetVersion()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return version != null ? version.ToString() : string.Empty;
        }
    }
     
}
