/*
 * Drives the TDP connectivity screen. The test command resets the previous results and runs the
 * test runner against a fixed net.tcp address built from the entered host. The discovery command
 * searches for services implementing the dashboard test contract. Each action the runner reports
 * is added to the displayed list on the UI dispatcher and hooked so that a failure marks the run
 * as failed. When the runner finishes, command states are re-queried and, if nothing failed, a
 * success message is shown.
 */
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;
using System;
using System.Globalization;
using System.Linq;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    using System.Windows.Input;
    using CYTENIA.Advance.TDP.DT.Models.ForDashboard;

    class TdpViewModel : AutoDiscoveryViewModel
    {
        private readonly TdpConfigTesting tdpConfigTesting;

        public TdpViewModel()
        {
            RoleName = LocExtension.GetResourceByKey("TdpMode");
            ExplanationText = LocExtension.GetResourceByKey("TdpExplanation");

            tdpConfigTesting = new TdpConfigTesting();
            tdpConfigTesting.ActionStarted += TDPConfigTestingOnActionStarted;
            // Runs once the whole run ends. HasErrors is only set by the per-action failure
            // handlers wired in TDPConfigTestingOnActionStarted, so success is reported only if no
            // action failed.
            tdpConfigTesting.ActionFinished += (s, a) =>
            {
                AreTestActionsFinished = true;

                // Makes WPF re-query CanExecute so CanConnect sees that the run is over.
                CommandManager.InvalidateRequerySuggested();

                if (!HasErrors)
                {
                    ProgressBarMessage = LocExtension.GetResourceByKey("TestSuccess");
                    StatusBarUtils.Info(this.ProgressBarMessage);
                }
            };

            TestConnectivity = new RelayCommand(DoTestConnectivity, CanConnect);
            TestAutoDiscovery = new RelayCommand(DoStartAutoDiscovery, CanTestAutoDiscovery);
        }

        public string RoleName { get; set; }

        public override int ActionsCount => tdpConfigTesting.ActionsCount;

        public ICommand TestConnectivity { get; private set; }

        public ICommand TestAutoDiscovery { get; private set; }

        private void DoTestConnectivity(object obj)
        {
            var settings = GetSettings();

            // Clears the last run's results and error state first, because the ActionFinished
            // handler reads HasErrors to choose the success message.
            TestActions.Clear();
            HasErrors = false;
            ProgressBarMessage = string.Empty;
            tdpConfigTesting.Start(GetUriPath(), settings);
        }

        private void TDPConfigTestingOnActionStarted(TestConnectivityViewModel action)
        {
            if (action.HasClientSettings)
            {
                // Writes the number of endpoints found so far into the first settings entry of the
                // action.
                action.ClientSettings.First().IdsFound = Endpoints.Count.ToString(CultureInfo.InvariantCulture);
            }

            action.HasErrors += () =>
            {
                HasErrors = true;
                ProgressBarMessage = LocExtension.GetResourceByKey("TestFailed");
            };

            // The list is bound to the view, so the add is queued on the UI dispatcher instead of
            // being done on the calling thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => TestActions.Add(action)));
        }

        protected override bool CanConnect(object e)
        {
            // Blocks a second run while one is in progress, and requires the built address to be a
            // well-formed absolute URI.
            return !tdpConfigTesting.TestRunning && ValidateUrl();
        }

        protected override ClientType GetClientType()
        {
            return ClientType.TDP;
        }

        private void DoStartAutoDiscovery(object e)
        {
            this.DiscoveryClient.AutoDiscovery(typeof(IDashboardServiceTest));
        }

        protected override bool ValidateUrl()
        {
            return Uri.IsWellFormedUriString(GetUriPath(), UriKind.Absolute);
        }

        protected override string GetUriPath()
        {
            return $"net.tcp://{UriPath}:52221/DashboardTest";
        }

        protected override string GetSelectedEndpointUriPath()
        {
            return $"net.tcp://{SelectedEndpoint.UriPath}:52221/DashboardTest";
        }
    }
}
