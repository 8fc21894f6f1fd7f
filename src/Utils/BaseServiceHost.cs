/*
 * Wraps a WCF ServiceHost in Start and Stop, which report the outcome through events, status bar
 * messages and a boolean result. Start has the subclass build a fresh host, then opens it. If
 * opening fails, Start aborts the host and builds an unopened replacement, so the field never
 * keeps a faulted host. Stop closes the host, and on failure aborts and clears it. GetFqdn
 * supplies the host name that subclasses put into their addresses.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public abstract class BaseServiceHost
    {
        public event Action ServiceHostStarted;

        public event Action ServiceHostFailToStart;

        public event Action ServiceHostStopped;

        protected ServiceHost ServiceHost;

        protected abstract void InitServiceHost();

        protected void OnServiceHostStarted()
        {
            var handler = ServiceHostStarted;
            if (handler != null)
            {
                handler();
            }
        }

        protected void OnServiceHostFailToStart()
        {
            var handler = ServiceHostFailToStart;
            if (handler != null)
            {
                handler();
            }
        }

        protected void OnServiceHostStopped()
        {
            var handler = ServiceHostStopped;
            if (handler != null)
            {
                handler();
            }
        }

        public virtual bool Start()
        {
            // Every Start builds a new host, replacing whatever the field held, so a host closed
            // by Stop is never reopened.
            InitServiceHost();

            if (ServiceHost != null)
            {
                try
                {
                    ServiceHost.Open();
                    OnServiceHostStarted();
                    return true;
                }
                catch (Exception ex)
                {
                    Diagnostic.Write(ex);
                    OnServiceHostFailToStart();
                    ServiceHost.Abort();
                    ServiceHost = null;
                    // Open leaves the host faulted, so it is aborted and rebuilt; the replacement
                    // stays unopened and Start returns false.
                    InitServiceHost();
                    StatusBarUtils.Error(string.Format(LocExtension.GetResourceByKey("UnableStartService"), ex.Message, ServiceName));
                }
            }

            return false;
        }

        public virtual bool Stop()
        {
            if (ServiceHost != null)
            {
                try
                {
                    ServiceHost.Close();
                    OnServiceHostStopped();
                    return true;
                }
                catch (Exception ex)
                {
                    Diagnostic.Write(ex);
                    OnServiceHostFailToStart();
                    ServiceHost.Abort();
                    // Stays null after a failed close until the next Start builds a new host.
                    ServiceHost = null;
                    StatusBarUtils.Error(string.Format(LocExtension.GetResourceByKey("ServiceStopFail"), ex.Message, ServiceName));
                }
            }

            return false;
        }

        protected abstract string ServiceName { get; }

        public static string GetFqdn()
        {
            // Appends the DNS domain unless the host name already contains it; for example, pc7 in
            // domain corp.local gives pc7.corp.local. With no domain the name is empty, Contains
            // matches it, and the bare host name is kept, as it is when the lookup throws.
            string domainName = Dns.GetHostName();
            try
            {
                string myDomainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                if (!domainName.Contains(myDomainName))
                    domainName = domainName + "." + myDomainName;

                Trace.WriteLine(string.Format("ID hostname : {0}", domainName));
            }
            catch (Exception ex)
            {
                Diagnostic.Write(ex);
                Trace.TraceError("Hostname checking error: {0}; using: '{1}'", ex.Message, domainName);
            }

            return domainName;
        }
    }
}
