/*
 * Holds the state shared by the connectivity test screens: the test action list, the endpoint
 * list, and a DiscoveryClient. The client's start and completion events toggle
 * IsAutoDiscoveryStarted and the status bar busy flag, and each endpoint it finds is added once.
 * CanExecute checks read AreTestActionsFinished and IsAutoDiscoveryStarted, so a discovery or a
 * test run blocks starting another. Export saves the current actions to a chosen XML file, and
 * Cancel stops a running discovery.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using CYTENIA.Advance.TDP.DT.Models.ForTdpLan;
using CYTENIA.Advance.TDP.DT.Utils;
using Microsoft.Win32;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
    internal abstract class CommonViewModel : BVM
    {
        public ObservableCollection<TestConnectivityViewModel> TestActions { get; protected set; }

        public ObservableCollection<EndpointViewModel> Endpoints { get; private set; }

        /// <summary>
        /// Raises no change notification; commands read it only through their CanExecute checks.
        /// </summary>
        public bool IsAutoDiscoveryStarted { get; private set; }

        protected DiscoveryClient DiscoveryClient;

        public string UserName { get; set; }

        public string ExplanationText { get; protected set; }

        private bool hasErrors;

        public bool HasErrors
        {
            get { return hasErrors; }
            set
            {
                hasErrors = value;
                OnPropertyChanged(() => HasErrors);
            }
        }

        private string message;
        
        public string ProgressBarMessage
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged(() => ProgressBarMessage);
            }
        }

        /// <summary>
        /// Starts true so that commands requiring a finished run are enabled before any test has
        /// run.
        /// </summary>
        private bool areTestActionsFinished = true;

        public CommonViewModel()
        {
            TestActions = new ObservableCollection<TestConnectivityViewModel>();
            Endpoints = new ObservableCollection<EndpointViewModel>();
            DiscoveryClient = new DiscoveryClient();
            DiscoveryClient.OnDashboardDiscoveryStarted += (sender, args) =>
                {
                    IsAutoDiscoveryStarted = true;
                    ApplicationViewModel.StatusBar.IsBusy = true;
                };

            DiscoveryClient.OnDashboardDiscoveryCompleted += (sender, args) =>
                {
                    IsAutoDiscoveryStarted = false;
                    ApplicationViewModel.StatusBar.IsBusy = false;
                };
            // Found endpoints go through Add, which ignores duplicates.
            DiscoveryClient.OnProgressChanged += (sender, args) => 
                Add(args.Endpoint);

            Export = new RelayCommand(DoExport, CanExport);
            // Resets the flags itself rather than waiting for a completion event, and can run only
            // while discovery is in progress.
            Cancel = new RelayCommand(x =>
                                          {
                                              DiscoveryClient.CancelAutoDiscovery();
                                              IsAutoDiscoveryStarted = false;
                                              ApplicationViewModel.StatusBar.IsBusy = false;
                                          }, 
                                          x => IsAutoDiscoveryStarted);
        }

        public bool AreTestActionsFinished
        {
            get { return areTestActionsFinished; }
            protected set
            {
                areTestActionsFinished = value;
                OnPropertyChanged(() => AreTestActionsFinished);
            }
        }

        public void Add(EndpointViewModel endpointViewModel)
        {
            // Uses the collection's equality check, so an endpoint found again by discovery, or
            // already added by hand, is not listed twice.
            if (Endpoints.Contains(endpointViewModel))
            {
                return;
            }

            Endpoints.Add(endpointViewModel);
        }

        protected bool CanTestAutoDiscovery(object e)
        {
            return !IsAutoDiscoveryStarted && areTestActionsFinished;
        }

        protected abstract ClientType GetClientType();

        public virtual EndpointViewModel SelectedEndpoint { get; set; }

        protected virtual bool CanConnect(object e)
        {
            return areTestActionsFinished && SelectedEndpoint != null;
        }

        protected ClientSettings GetSettings()
        {
            // Returns the first settings from the first action carrying any, such as the
            // system-info action raised by LoadSystemInfo; returns null when no action has
            // settings.
            var connectionViewModel = TestActions.FirstOrDefault(x => x.ClientSettings.Count > 0);

            if (connectionViewModel != null)
            {
                return connectionViewModel.ClientSettings.First();
            }

            return null;
        }

        private void DoExport(object obj)
        {
            var dialog = new SaveFileDialog { Filter = "Settings (.xml)|*.xml" };

            var result = dialog.ShowDialog();

            // Saves only when the user confirmed; a cancelled dialog yields false and nothing is
            // written.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // The client type comes from the subclass, so the export records which screen
                // produced it.
                InfoSerializer.Serialize(TestActions, GetClientType(), dialog.FileName);
            }
        }

        private bool CanExport(object obj)
        {
            return TestActions.Count > 0;
        }

        public ICommand Export { get; private set; }

        public ICommand Cancel { get; private set; }

        public override void Dispose()
        {
            base.Dispose();
            DiscoveryClient.CancelAutoDiscovery();
        }

        /// <summary>
        /// The dashboard screen overrides this to report the tester's own count.
        /// </summary>
        public virtual int ActionsCount { get; set; }
    }
}
