/*
 * Drives the ECC role screen by wiring an EccConfigTesting runner to three commands and turning
 * its events into the TestActions list. Login and TestConnectivity both run DoLogin, which clears
 * earlier results and starts the runner against the selected endpoint's console service address.
 * TestAutoDiscovery clears Endpoints and searches for services that expose IEcConsoleServiceTest.
 * Each started action is added to TestActions on the UI dispatcher, and any finished event sets
 * AreTestActionsFinished.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcc
{
    internal class EccViewModel : AutoDiscoveryViewModel
    {
        private readonly EccConfigTesting conectivityClient;

        public EccViewModel()
        {
            RoleName = LocExtension.GetResourceByKey("EccMode");
            ExplanationText = LocExtension.GetResourceByKey("EccExplanation");
            conectivityClient = new EccConfigTesting();
            conectivityClient.ActionStarted += ConectivityClientOnActionStarted;
            // Any ActionFinished event marks the run finished; its arguments are not read.
            conectivityClient.ActionFinished+= (sender, args) => AreTestActionsFinished = true;
            TestConnectivity = new RelayCommand(DoLogin, CanConnect);
            TestAutoDiscovery = new RelayCommand(DoTestAutoDiscovery, CanTestAutoDiscovery);
            Login = new RelayCommand(DoLogin, CanConnect);
        }

        public string RoleName { get; set; }

        public override int ActionsCount
        {
            get { return conectivityClient.ActionsCount; }
        }

        public ICommand Login { get; private set; }
        public ICommand TestAutoDiscovery { get; private set; }
        public ICommand TestConnectivity { get; private set; }

        protected override ClientType GetClientType()
        {
            return ClientType.ECC;
        }

        protected override bool ValidateUrl()
        {
            throw new NotSupportedException();
        }

        protected override string GetUriPath()
        {
            return string.Format("net.tcp://{0}:52222/EcConsoleServiceTest", UriPath);
        }

        protected override string GetSelectedEndpointUriPath()
        {
            // Builds the same address form from the discovered endpoint the user selected, and
            // this is the address DoLogin passes to the runner.
            return string.Format("net.tcp://{0}:52222/EcConsoleServiceTest", SelectedEndpoint.UriPath);
        }

        private void DoLogin(object obj)
        {
            var settings = GetSettings();
            TestActions.Clear();
            // Reset before Start so the flag reflects only the new run once ActionFinished sets it
            // again.
            AreTestActionsFinished = false;
            // The console service address of the selected endpoint is passed, not the bare host.
            conectivityClient.Start(GetSelectedEndpointUriPath(), settings);
        }

        private void DoTestAutoDiscovery(object e)
        {
            Endpoints.Clear();
            DiscoveryClient.AutoDiscovery(typeof(IEcConsoleServiceTest));
        }

        /// <summary>
        /// The add is queued on the dispatcher, so TestActions changes only on the UI thread,
        /// whatever thread raised the event.
        /// </summary>
        private void ConectivityClientOnActionStarted(TestConnectivityViewModel action)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() => TestActions.Add(action)));
        }
    }
}
