/*
 * Keeps the status bar's message history and its newest message, and provides the Home command
 * that leaves the current tool screen. Each added message is appended to the history and becomes
 * LastMessage, which notifies the view.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.StatusBar
{
    public class DiangnosticToolStatusBar : BVM
    {
        private StatusMessage lastMessage;
        private bool isBusy;

        public DiangnosticToolStatusBar()
        {
            Messages = new ObservableCollection<StatusMessage>();
            GoHome = new RelayCommand(DoGoHome, CanGoHome);
        }

        public ICommand GoHome { get; private set; }

        public ObservableCollection<StatusMessage> Messages { get; private set; }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                // Raises no change notification; it only feeds CanGoHome, which reads it whenever
                // commands are re-queried.
                isBusy = value;
            }
        }

        public StatusMessage LastMessage
        {
            get
            {
                return lastMessage;
            }

            private set
            {
                if (lastMessage == value)
                {
                    return;
                }

                lastMessage = value;
                OnPropertyChanged(() => LastMessage);
            }
        }

        public void AddMessage(StatusMessage message)
        {
            Messages.Add(message);
            LastMessage = message;
        }

        private bool CanGoHome(object obj)
        {
            var current = ApplicationViewModel.Instance.CurrentViewModel;
            // Home is disabled while busy and on the main screen itself, where there is nothing to
            // go back to.
            return !IsBusy && !(current is MainViewModel);
        }

        private void DoGoHome(object obj)
        {
            // The leaving view model is disposed while it is still CurrentViewModel, and only then
            // popped.
            ApplicationViewModel.Instance.CurrentViewModel.Dispose();            
            ApplicationViewModel.Instance.PopViewModel();
        }
    }
}
