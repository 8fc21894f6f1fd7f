/*
 * Carries one discovered endpoint as event data and rejects a null endpoint, so handlers can read
 * Endpoint without a null check.
 */
using System;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    class DashboardProgressChangedEventArgs : EventArgs
    {
        public DashboardProgressChangedEventArgs(EndpointViewModel endpoint)
        {
            if (endpoint == null)
            {
                throw new ArgumentNullException("endpoint");
            }

            Endpoint = endpoint;
        }

        public EndpointViewModel Endpoint { get; private set; }
    }
}
