/*
 * Holds one connectivity test step for display: its name, outcome, message and any collected
 * client settings. Each setter except ClientSettings notifies only on a real change. Setting the
 * outcome to false also raises HasErrors, which the owning screen subscribes to in order to mark
 * the run as failed.
 */
using System;
using System.Collections.ObjectModel;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
    public class TestConnectivityViewModel : BVM
    {
        private string actionName;
        /// <summary>
        /// Null means no outcome has been set; only false counts as a failure.
        /// </summary>
        private bool? actionResult;
        private string message;
        private ObservableCollection<ClientSettings> clientSettings = new ObservableCollection<ClientSettings>();

        public string ActionName
        {
            get
            {
                return actionName;
            }

            set
            {
                if (actionName == value)
                {
                    return;
                }

                actionName = value;
                OnPropertyChanged(() => ActionName);
            }
        }

        public bool? ActionResult
        {
            get
            {
                return actionResult;
            }

            set
            {
                if (actionResult == value)
                {
                    return;
                }

                actionResult = value;
                // HasErrors fires before the change notification, and only when the value changes
                // to false, since equal values return early; setting false twice raises it once.
                if (actionResult.HasValue && actionResult.Value == false)
                {
                    OnHasErrors();
                }

                OnPropertyChanged(() => ActionResult);
            }
        }

        public string Message
        {
            get
            {
                return message;
            }

            set
            {
                if (message == value)
                {
                    return;
                }

                message = value;
                OnPropertyChanged(() => Message);
            }
        }

        public ObservableCollection<ClientSettings> ClientSettings
        {
            get
            {
                return clientSettings;
            }

            set
            {
                // Unlike the other setters, this one notifies even when given the same instance.
                // HasClientSettings raises no notification of its own and is computed from the
                // current collection when read.
                clientSettings = value;
                OnPropertyChanged(()=>this.ClientSettings);
            }
        }

        public bool HasClientSettings
        {
            get
            {
                // True once at least one entry exists; TdpViewModel then writes into the first
                // entry.
                return this.clientSettings.Count > 0;
            }
        }

        public event Action HasErrors;

        public void OnHasErrors()
        {
            var handler = HasErrors;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
