/*
 * Base for connectivity test runs that report each step as a TestConnectivityViewModel through
 * ActionStarted and signal completion through ActionFinished. It provides reusable steps: checking
 * that a log file can be written in the user's documents folder, loading system information, and
 * starting or stopping service hosts. Started hosts are kept in StartedHosts by index, so a later
 * stop finds the host that an earlier start opened.
 */
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public class CommonConfigTesting
    {
        public virtual int ActionsCount { get; protected set; }

        public event Action<TestConnectivityViewModel> ActionStarted;

        public event EventHandler ActionFinished;

        protected void RaiseStart(TestConnectivityViewModel action)
        {
            ActionStarted.Raise(action);
        }

        protected void RaiseEnd(object action)
        {
            ActionFinished.Raise(action);
        }

        /// <summary>
        /// Reports the step before doing the work and sets its result afterwards. The probe file is
        /// named assemblyName.yyyy-MM.log for the current month and is deleted right after
        /// creation, so at most the Logs folder remains.
        /// </summary>
        protected bool CanWriteInMyDocuments(string assemblyName)
        {
            var actionCreateLog = new TestConnectivityViewModel { ActionName = LocExtension.GetResourceByKey("CheckLogFileCreation") };
            string logFolder = null;
            try
            {
                ActionStarted.Raise(actionCreateLog);
                var myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                logFolder = Path.Combine(myDocuments, "Logs\\");
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }

                var yearmonth = DateTime.Now.ToString("yyyy-MM");
                var file = string.Format("{0}.{1}.log", assemblyName, yearmonth);

                File.WriteAllBytes(Path.Combine(logFolder, file), new byte[0]);
                File.Delete(Path.Combine(logFolder, file));

                actionCreateLog.ActionResult = true;
            }
            catch (Exception ex)
            {
                Diagnostic.Write(ex);
                StatusBarUtils.Error(ex.Message);
                actionCreateLog.ActionResult = false;
                // logFolder is still null if the documents path lookup fails, and then the message
                // shows no folder.
                actionCreateLog.Message = string.Format(LocExtension.GetResourceByKey("CreateLogFileError"), logFolder);
                return false;
            }

            return true;
        }

        protected void CloseClient(IEcStreamServiceTest streamServiceClient)
        {
            ((IClientChannel)streamServiceClient).Close();
        }

        /// <summary>
        /// Keyed by a caller-chosen index; a host enters only after a successful start and leaves
        /// after a successful stop.
        /// </summary>
        protected readonly IDictionary<int, BaseServiceHost> StartedHosts = new Dictionary<int, BaseServiceHost>();

        protected virtual ClientSettings LoadSystemInfo(ClientType type)
        {
            var clientSettings = ClientSettingsHelper.GetSistemInfo(type);
            // Reported as already passed, and it carries the loaded settings so GetSettings can
            // find them on the next run.
            var checkSysInfoActioin = new TestConnectivityViewModel { ActionName = LocExtension.GetResourceByKey("CheckSysInfo"), ActionResult = true };
            checkSysInfoActioin.ClientSettings.Add(clientSettings);
            RaiseStart(checkSysInfoActioin);

            return clientSettings;
        }

        /// <summary>
        /// With reportToUi false the action is built but never shown. A successful start replaces
        /// any host already stored at that index without stopping it.
        /// </summary>
        protected bool StartService(int serviceIndex, BaseServiceHost serviceHost, string seccessMessage, string failMessage, bool reportToUi = false)
        {
            var action = new TestConnectivityViewModel { ActionName = seccessMessage };

            if (reportToUi)
            {
                RaiseStart(action);
            }

            if (serviceHost.Start())
            {
                StartedHosts[serviceIndex] = serviceHost;
                action.ActionResult = true;
                return true;
            }
            else
            {
                action.ActionResult = false;
                action.Message = failMessage;
                return false;
            }
        }

        /// <summary>
        /// The action is never raised, so the outcome appears only in the return value and the
        /// diagnostic log. The call fails when nothing was started at that index, and a failed stop
        /// keeps the entry in StartedHosts.
        /// </summary>
        protected bool StopService(int serviceHostIndex, string successMessage, string failMessage)
        {
            var action = new TestConnectivityViewModel { ActionName = successMessage };

            if (StartedHosts.ContainsKey(serviceHostIndex) && StartedHosts[serviceHostIndex].Stop())
            {
                StartedHosts.Remove(serviceHostIndex);
                action.ActionResult = true;
                return true;
            }
            else
            {
                Diagnostic.Write(failMessage);
                action.ActionResult = false;
                action.Message = failMessage;
                return false;
            }
        }
    }
}
