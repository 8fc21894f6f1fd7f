/*
 * View model for ECS mode that starts and stops EcsConfigTesting from a single toggle command and
 * mirrors its progress for the UI. Each started action is hooked so that an error from it sets
 * HasErrors and the failure message; the action is then appended to TestActions on the UI
 * dispatcher. When the run finishes, the success message is shown only if no action reported an
 * error. The ECS test services read TestActions through ApplicationViewModel, so they see whatever
 * this view model has collected.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    class EcsViewModel : CommonViewModel
    {
        public EcsViewModel()
        {
            RoleName = LocExtension.GetResourceByKey("EcsMode");
            ExplanationText = LocExtension.GetResourceByKey("EcsExplanation");
            ecsConfigTesting = new EcsConfigTesting();
            ecsConfigTesting.ActionStarted += EcsConfigTestingOnActionStarted;
            // Runs when EcsConfigTesting signals the end of the run. HasErrors still holds any
            // error raised during the run, because DoToggleEcs clears it only when a new run
            // starts.
            ecsConfigTesting.ActionFinished += (sender, args) =>
            {
                AreTestActionsFinished = true;
                TestRunning = false;
                if (!HasErrors)
                {
                    ProgressBarMessage = LocExtension.GetResourceByKey("TestSuccess");
                    StatusBarUtils.Info(ProgressBarMessage);
                }
            };
            ToggleEcs = new RelayCommand(DoToggleEcs, CanToggleEcs);
            SetProxy = new RelayCommand(DoSetProxy, CanSetProxy);
        }

        private void EcsConfigTestingOnActionStarted(TestConnectivityViewModel action)
        {
            // Subscribed per action, so an error from any action marks the whole run as failed.
            action.HasErrors += () =>
            {
                HasErrors = true;
                ProgressBarMessage = LocExtension.GetResourceByKey("TestFailed");
            };
            // BeginInvoke queues the add on the application's dispatcher, so the collection is
            // changed on the UI thread whichever thread raised ActionStarted.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => TestActions.Add(action)));
        }

        public ICommand ToggleEcs { get; private set; }

        public ICommand SetProxy { get; private set; }

        public string TooltipText
        {
            get
            {
                return tooltipText;
            }
            set
            {
                tooltipText = value;
                OnPropertyChanged(() => TooltipText);
            }
        }

        public string ProxyAddress
        {
            get
            {
                return proxyAddress;
            }
            set
            {
                proxyAddress = value;
                OnPropertyChanged(() => ProxyAddress);
            }
        }

        public bool TestRunning
        {
            get
            {
                return isRunning;
            }
            set
            {
                isRunning = value;
                OnPropertyChanged(() => TestRunning);
            }
        }

        public string RoleName { get; set; }

        public override int ActionsCount
        {
            get
            {
                return ecsConfigTesting.ActionsCount;
            }
        }

        public bool IsProxyUsed
        {
            get
            {
                return isProxyUsed;
            }
        }

        protected override ClientType GetClientType()
        {
            return ClientType.ECS;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Stopping the tester after base disposal ends its involvement when the view model is
            // discarded.
            ecsConfigTesting.Stop();
        }

        private bool CanSetProxy(object obj)
        {
            return true;
        }

        private void DoSetProxy(object obj)
        {
            // Only flips the flag. The next started run picks it up, while a run already in
            // progress keeps the address it was given.
            isProxyUsed = !IsProxyUsed;
            OnPropertyChanged(() => IsProxyUsed);
        }

        private void DoToggleEcs(object obj)
        {
            // Set on both paths. The stop path clears it at once, while the start path leaves it
            // true until ActionFinished resets it.
            TestRunning = true;
            if (isStarted)
            {
                TooltipText = LocExtension.GetResourceByKey("StartEcsTooltip");
                ecsConfigTesting.Stop();
                isStarted = false;
                TestRunning = false;
                return;
            }
            else
            {
                isStarted = true;
            }

            TestActions.Clear();
            HasErrors = false;
            TooltipText = LocExtension.GetResourceByKey("StopEcsTooltip");
            ProgressBarMessage = string.Empty;
            // An empty string is passed when the proxy is off, even if ProxyAddress holds a value.
            ecsConfigTesting.Start(isProxyUsed ? ProxyAddress : string.Empty);
        }

        private bool CanToggleEcs(object obj)
        {
            return true;
        }

        private bool isStarted;
        private bool isRunning;
        private bool isProxyUsed;
        private string tooltipText;
        private readonly EcsConfigTesting ecsConfigTesting;
        private string proxyAddress;
    }
}
