/*
 * Adds manual endpoint management on top of the shared view model. Selecting an endpoint copies
 * its UriPath into the editable UriPath. AddManual turns the typed text into an endpoint through
 * the subclass's GetUriPath, and Remove drops the selected endpoint together with its results.
 * Subclasses supply the address format and its validation.
 */
using System;
using System.Windows.Input;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.Shared
{
    internal abstract class AutoDiscoveryViewModel : CommonViewModel
    {
        protected AutoDiscoveryViewModel()
        {
            AddManual = new RelayCommand(DoAddManual, CanAddManual);
            Remove = new RelayCommand(DoRemove, CanRemove);
        }

        public ICommand AddManual { get; private set; }

        public ICommand Remove { get; private set; }

        public override EndpointViewModel SelectedEndpoint
        {
            get { return selectedEndpoint; }
            set
            {
                // Clearing the selection also empties the text, so no stale host stays in the box.
                selectedEndpoint = value;
                if (selectedEndpoint != null)
                {
                    UriPath = selectedEndpoint.UriPath;
                }
                else
                {
                    UriPath = string.Empty;
                }
                OnPropertyChanged(() => SelectedEndpoint);
            }
        }

        private EndpointViewModel selectedEndpoint;

        public string UriPath
        {
            get { return uriPath; }
            set
            {
                uriPath = value;
                OnPropertyChanged(() => UriPath);
            }
        }

        private string uriPath;

        protected abstract bool ValidateUrl();

        protected abstract string GetUriPath();

        protected abstract string GetSelectedEndpointUriPath();

        private void DoAddManual(object e)
        {
            // Manually added endpoints start as unavailable and non-default.
            var endpointViewModel = new EndpointViewModel(new Uri(GetUriPath())) { IsAvailable = false, IsDefaultEndpoint = false };
            Endpoints.Add(endpointViewModel);
        }

        private void DoRemove(object obj)
        {
            // Dispose runs first so discovery and any started test service are stopped before the
            // endpoint and its results are removed.
            Dispose();
            Endpoints.Remove(selectedEndpoint);
            TestActions.Clear();
        }

        private bool CanRemove(object obj)
        {
            // Removal waits for a running test to finish.
            return SelectedEndpoint != null && AreTestActionsFinished;
        }

        private bool CanAddManual(object obj)
        {
            // Short-circuit order matters: ValidateUrl runs only on non-blank text, and new Uri,
            // which throws on malformed input, runs only after validation passes. The duplicate
            // check relies on EndpointViewModel equality.
            return !String.IsNullOrWhiteSpace(UriPath) && ValidateUrl() && !Endpoints.Contains(new EndpointViewModel(new Uri(GetUriPath())));
        }
    }
}
