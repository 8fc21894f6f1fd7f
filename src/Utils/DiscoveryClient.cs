/*
 * Wraps WCF UDP discovery to look for services implementing a given contract for five seconds.
 * Starting raises the started event and sets a flag that makes further starts do nothing. Each
 * service found becomes an available, non-default EndpointViewModel passed to OnProgressChanged as
 * it arrives. Completion, including after cancellation, raises the completed event and clears the
 * flag.
 */
using System;
using System.ServiceModel.Discovery;
using CYTENIA.Advance.TDP.DT.Models.ForTdpLan;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    internal class DiscoveryClient
    {
        private readonly System.ServiceModel.Discovery.DiscoveryClient discoveryClient = null;
        /// <summary>
        /// The same token tags each search and is passed to CancelAsync, so cancelling targets the
        /// search started here.
        /// </summary>
        private readonly object discoveryClinetUserState = new object();

        #region Constructor

        public DiscoveryClient()
        {
            discoveryClient = new System.ServiceModel.Discovery.DiscoveryClient(new UdpDiscoveryEndpoint());
            discoveryClient.FindProgressChanged += FindProgressChanged;
            discoveryClient.FindCompleted += FindCompleted;
        }

        #endregion

        #region Private fields

        private bool isAutoDiscoveryStarted;

        #endregion

        #region Events

        public event EventHandler OnDashboardDiscoveryStarted;
        public event EventHandler OnDashboardDiscoveryCompleted;
        public event EventHandler<DashboardProgressChangedEventArgs> OnProgressChanged;

        #endregion

        #region Public methods

        public void AutoDiscovery(Type serverType)
        {
            // A call while a search is running is ignored, not queued.
            if (isAutoDiscoveryStarted)
            {
                return;
            }

            FireDiscoveryStarted();

            var criteria = new FindCriteria(serverType);
            // The search runs five seconds, after which FindCompleted is raised.
            var interval = new TimeSpan(0, 0, 5);
            criteria.Duration = interval;

            discoveryClient.FindAsync(criteria, discoveryClinetUserState);
        }

        public void CancelAutoDiscovery()
        {
            discoveryClient?.CancelAsync(discoveryClinetUserState);
        }

        #endregion

        #region Private methods

        private void FindCompleted(object sender, FindCompletedEventArgs e)
        {
            FireDiscoveryCompleted();
        }

        private void FindProgressChanged(object sender, FindProgressChangedEventArgs e)
        {
            var handler = OnProgressChanged;
            if (handler != null)
            {
                // Only the host of the discovered address is kept, so two services on one host
                // give equal endpoints.
                var endpoint = new EndpointViewModel(e.EndpointDiscoveryMetadata.Address.Uri)
                {
                    IsAvailable = true,
                    IsDefaultEndpoint = false
                };
                handler(this, new DashboardProgressChangedEventArgs(endpoint));
            }
        }

        private void FireDiscoveryCompleted()
        {
            var handler = OnDashboardDiscoveryCompleted;
            if (handler != null)
            {
                // The event args are null rather than EventArgs.Empty, so handlers must not read
                // them.
                handler(this, null);
            }

            // The flag is cleared only after the handlers run, so a handler that calls
            // AutoDiscovery is still ignored.
            isAutoDiscoveryStarted = false;
        }

        private void FireDiscoveryStarted()
        {
            var handler = OnDashboardDiscoveryStarted;
            if (handler != null)
            {
                handler(this, null);
            }

            isAutoDiscoveryStarted = true;
        }

        #endregion
    }
}
