/*
 * Drives the dashboard connectivity test screen. The user picks, types or discovers an endpoint,
 * and TestConnectivity starts a DashboardConfigTesting run against that host's
 * EcDashboardServiceTest address on port 52222. Each action the run reports is added to
 * TestActions through the dispatcher. When the run signals completion, AreTestActionsFinished is
 * set and commands re-enable, and the success message is shown unless an action raised its error.
 * Dispose stops the tester's service and clears the list.
 */
using System.Linq;
using System.Windows.Input;
using CYTENIA.Advance.TDP.DT.Utils;
using CYTENIA.Advance.TDP.DT.StatusBar;
using System;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using System.Windows;

namespace CYTENIA.Advance.TDP.DT.Models.ForDashboard
{
    internal class DashboardViewModel : AutoDiscoveryViewModel
    {
        public DashboardViewModel()
        {
            ExplanationText = LocExtension.GetResourceByKey("DashboardExplanation");
            RoleName = LocExtension.GetResourceByKey("DashboardMode");

            dashboardConfigTesting = new DashboardConfigTesting();
            dashboardConfigTesting.ActionStarted += DashboardConfigTestingOnActionStarted;
            // Forces WPF to re-evaluate CanExecute, because CanConnect, CanTestAutoDiscovery and
            // CanRemove all depend on AreTestActionsFinished.
            dashboardConfigTesting.ActionFinished += (sender, args) =>
                {
                    AreTestActionsFinished = true;
                    CommandManager.InvalidateRequerySuggested();

                    // Any action's error callback sets HasErrors, so a single failed action
                    // suppresses the success message and leaves TestFailed as the progress text.
                    if (!HasErrors)
                    {
                        ProgressBarMessage = LocExtension.GetResourceByKey("TestSuccess");
                        StatusBarUtils.Info(ProgressBarMessage);
                    }
                };
            
            TestConnectivity = new RelayCommand(DoTestConnectivity, CanConnect);
            TestAutoDiscovery = new RelayCommand(DoTestAutoDiscovery, CanTestAutoDiscovery);
        }

        private readonly DashboardConfigTesting dashboardConfigTesting;

        public ICommand TestConnectivity { get; private set; }

        public ICommand TestAutoDiscovery { get; private set; }

        public ICommand StartDashboardService { get; private set; }

        public override int ActionsCount
        {
            get { return dashboardConfigTesting.ActionsCount; }
        }

        /// <summary>
        /// Counts actions whose ActionResult has been set, whether true or false; still-running
        /// actions are excluded.
        /// </summary>
        public int ActionsFinishedCount
        {
            get { return TestActions.Count(x => x.ActionResult.HasValue); }
        }

        private string tooltipText;

        public string TooltipText
        {
            get { return tooltipText; }
            set
            {
                tooltipText = value;
                OnPropertyChanged(() => TooltipText);
            }
        }

        public string RoleName { get; set; }

        private bool serviceIsStarted;

        public bool ServiceIsStarted
        {
            get { return serviceIsStarted; }
            set
            {
                serviceIsStarted = value;
                OnPropertyChanged(() => ServiceIsStarted);
            }
        }

        private void DoTestAutoDiscovery(object e)
        {
            // Drops every listed endpoint, including manually added ones, before probing. Each
            // found endpoint arrives through the discovery progress event handled in
            // CommonViewModel.
            Endpoints.Clear();
            DiscoveryClient.AutoDiscovery(typeof (IEcDashboardServiceTest));
        }

        private void DoTestConnectivity(object obj)
        {
            // Read before TestActions is cleared, because GetSettings takes the settings from the
            // previous run's actions; the value is null on the first run.
            var clientSettings = GetSettings();

            TestActions.Clear();
            HasErrors = false;
            ProgressBarMessage = string.Empty;
            // Disables connect, remove and discovery until ActionFinished fires.
            AreTestActionsFinished = false;
            dashboardConfigTesting.Start(GetSelectedEndpointUriPath(), clientSettings);
        }

        private void DashboardConfigTestingOnActionStarted(TestConnectivityViewModel action)
        {
            // Subscribed before the action is listed, so an error the action reports later still
            // flips HasErrors and the progress text.
            action.HasErrors += () =>
               {
                   HasErrors = true;
                   ProgressBarMessage = LocExtension.GetResourceByKey("TestFailed");
               };

            // TestActions is bound to the UI, so it is changed through the dispatcher. An action
            // reported again is removed and re-added at the end, keeping one entry per instance,
            // and the finished count is refreshed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                                      {
                                                                          if (TestActions.Contains(action))
                                                                          {
                                                                              TestActions.Remove(action);
                                                                          }

                                                                          TestActions.Add(action);
                                                                          OnPropertyChanged(() => ActionsFinishedCount);
                                                                      }));
        }

        protected override bool ValidateUrl()
        {
            return Uri.IsWellFormedUriString(GetUriPath(), UriKind.Absolute);
        }

        protected override string GetUriPath()
        {
            return string.Format("net.tcp://{0}:52222/EcDashboardServiceTest", UriPath);
        }

        protected override string GetSelectedEndpointUriPath()
        {
            // Throws if nothing is selected; CanConnect requires a selection before the test
            // command can run.
            return string.Format("net.tcp://{0}:52222/EcDashboardServiceTest", SelectedEndpoint.UriPath);
        }

        protected override ClientType GetClientType()
        {
            return ClientType.Dashboard;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Stops the service the test run started. The clear is queued through the dispatcher
            // like the adds, so it runs after any adds already queued.
            dashboardConfigTesting.StopService();
            Application.Current.Dispatcher.BeginInvoke(new Action(() => TestActions.Clear()));
        }
    }
}
