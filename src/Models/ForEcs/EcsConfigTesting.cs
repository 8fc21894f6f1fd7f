/*
 * Runs the exam centre connectivity checks and stops the services they start. Start stores a proxy
 * address and then, on a background task, runs each numbered check in key order before calling
 * RaiseEnd; TestRunning stays true until that task ends. The first check starts three local
 * service hosts in slots 0 to 2, which Stop later stops in the same order. The download and upload
 * checks open a streamed HTTPS channel to the address in Resource.FsBinding, through the stored
 * proxy when one is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    internal class EcsConfigTesting : CommonConfigTesting
    {
        /// <summary>
        /// Keys fix the run order and skip 4, so ActionsCount is six; the loop that runs the checks
        /// ignores their boolean results, so a failed check does not stop later ones.
        /// </summary>
        private readonly IDictionary<int, Func<bool>> testActions;
        /// <summary>
        /// Keys 0 to 2 match the slot numbers StartServices passes to StartService, so each stop
        /// targets the host started in that slot.
        /// </summary>
        private readonly Dictionary<int, Func<bool>> stopActions;
        /// <summary>
        /// Set by Start before the checks run and read by GetFileService each time it builds a
        /// channel.
        /// </summary>
        private string proxyAddr;

        public EcsConfigTesting()
        {
            testActions = new Dictionary<int, Func<bool>>
                {
                    {1, StartServices},
                    {2, () => CanWriteInMyDocuments("Cytenia.Advance.Tdp.ExamCentreService")},
                    {3, VerifyNetVersion},
                    {5, DownloadPackageFromAwardingBody},
                    {6, UploadResponsesToAwardingBody},
                    {7, () => LoadSystemInfo(ClientType.ECS) != null}
                };

            stopActions = new Dictionary<int, Func<bool>>()
                {
                    {0, () => StopService(0, "StopEccService".GetResourceByKey(), "StopEccFail".GetResourceByKey())},
                    {1, () => StopService(1, "StopConnectionChannelDashboard".GetResourceByKey(), "FailToStopDahsboardService".GetResourceByKey())},
                    {2, () => StopService(2, "StopFileChannelTdp".GetResourceByKey(), "FailStopFileService".GetResourceByKey())}
                };
        }

        private bool StartServices()
        {
            var action = new TestConnectivityViewModel
                {
                    ActionName = "StartServerEmulator".GetResourceByKey()
                };
            RaiseStart(action);

            // && short-circuits, so if the console host fails, the dashboard and stream hosts are
            // not started; a failure in any of the three gives the single StartEcsFail message.
            var result = 
                StartService(0, new EcConsoleServiceHost(), "StartEccService".GetResourceByKey(), "StartEccFail".GetResourceByKey(), false) &&
                StartService(1, new EcDashboardServiceHost(), "StartConnectionChannelDashboard".GetResourceByKey(), "FailToStartDashboardService".GetResourceByKey(), false) &&
                StartService(2, new EcStreamServiceHost(), "StartFileServiceTdp".GetResourceByKey(), "FailStartFileService".GetResourceByKey(), false);

            if (!result)
            {
                action.Message = "StartEcsFail".GetResourceByKey();
            }

            action.ActionResult = result;
            return result;
        }
        
        public bool TestRunning { get; private set; }

        public override int ActionsCount
        {
            get { return testActions.Count; }
        }

        public void Start(string proxyAddress)
        {
            proxyAddr = proxyAddress;
            TestRunning = true;
            // The checks run off the caller's thread; proxyAddr is assigned before the task starts
            // so the download and upload checks see it.
            Task.Factory.StartNew(() =>
                {
                    testActions.OrderBy(x => x.Key).ForEach(actions => actions.Value());                    
                    RaiseEnd(testActions);
                    TestRunning = false;
                });
        }

        public void Stop()
        {
            // Unlike Start, Stop runs on the caller's thread and returns only after all three stop
            // actions have been called.
            TestRunning = true;
            stopActions.OrderBy(x => x.Key).ForEach(actions => actions.Value());
            TestRunning = false;
        }
        
        private bool VerifyNetVersion()
        {
            // ActionResult starts true and is replaced below by the registry check result.
            var action = new TestConnectivityViewModel
                {
                    ActionName = "CheckIfNetFrameworkExist".GetResourceByKey(),
                    ActionResult = true
                };
            RaiseStart(action);            
            var result = RegistryValidator.NetFramework4Exist();
            action.ActionResult = result;
            if (!result) action.Message = "PleaseCheckIfNET4Exist".GetResourceByKey();
            return action.ActionResult.Value;
        }

        private bool DownloadPackageFromAwardingBody()
        {
            var action = new TestConnectivityViewModel
                {
                    ActionName = "DownloadFromAbDashboard".GetResourceByKey()
                };
            RaiseStart(action);
            IFileService proxy = null;
            try
            {
                proxy = GetFileService(); 
                // The int argument is only an initial capacity; the stream grows as needed and its
                // Length counts the bytes actually copied.
                using (var stream = new MemoryStream(Constants.StreamTestBuffer))
                {
                    using (var outputStream = proxy.TestDownload())
                    {
                        outputStream.CopyTo(stream);
                    }
                    // Success needs exactly StreamTestBuffer bytes from the service; any other
                    // length is reported as a failed download naming the address in
                    // Resource.FsBinding.
                    if (stream.Length == Constants.StreamTestBuffer)
                    {
                        action.ActionResult = true;
                        ((ICommunicationObject)proxy).Close();
                        return true;
                    }
                }
                ((ICommunicationObject)proxy).Close();
                action.ActionResult = false;
                action.Message = string.Format("ErrorDownloadFromAbDashboard".GetResourceByKey(), Resource.FsBinding);
                return false;
            }
            catch (EndpointNotFoundException ex)
            {
                return HandleException(ex, action, string.Format("ErrorConnectToAbDashboard".GetResourceByKey(), Resource.FsBinding, "EndpointNotFound".GetResourceByKey(), ex.Message));
            }
            catch (TimeoutException ex)
            {
                return HandleException(ex, action, string.Format("ErrorConnectToAbDashboard".GetResourceByKey(), Resource.FsBinding, "TimeOut".GetResourceByKey(), ex.Message));
            }
            catch (FaultException fex)
            {
                // EndpointNotFoundException and FaultException both derive from
                // CommunicationException, so their catches must stay above the
                // CommunicationException one, since C# rejects a general catch placed before a
                // more specific one.
                return HandleException(fex, action, fex.Message);
            }
            catch (CommunicationException cex)
            {
                return HandleException(cex, action, cex.Message);
            }
            catch (Exception ex)
            {
                return HandleException(ex, action, string.Format("ErrorConnectToAbDashboard".GetResourceByKey(), Resource.FsBinding, "UnknownError".GetResourceByKey(), ex.Message));
            }
            finally
            {
                // The channel is aborted on every way out, so a failed call leaves none open; after
                // Close this does nothing.
                if (proxy != null) ((ICommunicationObject)proxy).Abort();
            }
        }

        private bool UploadResponsesToAwardingBody()
        {
            var action = new TestConnectivityViewModel
            {
                ActionName = "UploadToAbDashboard".GetResourceByKey()
            };
            RaiseStart(action);
            IFileService proxy = null;
            try
            {
                proxy = GetFileService();
                // The upload sends an array of StreamTestBuffer bytes, and the service's boolean
                // reply alone decides the result.
                var testData = new byte[Constants.StreamTestBuffer];
                using (var stream = new MemoryStream(testData))
                {
                    var result = proxy.TestUpload(stream);
                    action.ActionResult = result;
                    if (!result)
                    {
                        action.Message = string.Format("FailUploadToAbDashboard".GetResourceByKey(), Resource.FsBinding);
                    }
                    // This path does not close the channel; the finally block aborts it after the
                    // return.
                    return result;
                }
            }
            catch (EndpointNotFoundException ex)
            {
                return HandleException(ex, action, string.Format("ErrorConnectToAbDashboard".GetResourceByKey(), Resource.FsBinding, "EndpointNotFound".GetResourceByKey(), ex.Message));
            }
            catch (TimeoutException ex)
            {
                return HandleException(ex, action, string.Format("ErrorConnectToAbDashboard".GetResourceByKey(), Resource.FsBinding, "TimeOut".GetResourceByKey(), ex.Message));
            }
            catch (FaultException fex)
            {
                return HandleException(fex, action, fex.Message);
            }
            catch (CommunicationException cex)
            {
                return HandleException(cex, action, cex.Message);
            }
            catch (Exception ex)
            {
                return HandleException(ex, action, string.Format("ErrorConnectToAbDashboard".GetResourceByKey(), Resource.FsBinding, "UnknownError".GetResourceByKey(), ex.Message));
            }
            finally
            {
                // The channel is aborted on every way out, so a failed call leaves none open; after
                // Close this does nothing.
                if (proxy != null) ((ICommunicationObject)proxy).Abort();
            }
        }

        private IFileService GetFileService()
        {
            // Transport security needs an https address in Resource.FsBinding; MTOM with streamed
            // transfer avoids buffering the whole message, and replies above 100,000,000 bytes are
            // refused.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
                {
                    MessageEncoding = WSMessageEncoding.Mtom,
                    MaxReceivedMessageSize = 100000000,
                    TransferMode = TransferMode.Streamed
                };


            // An empty or whitespace proxyAddr leaves the binding on the system default proxy;
            // otherwise every request, local ones included, goes through the given proxy, also
            // kept in App.ProxyAddress. A malformed address makes new Uri throw, which the
            // callers' general catch reports as an unknown error.
            if (!string.IsNullOrWhiteSpace(proxyAddr))
            {
                binding.ProxyAddress = new Uri(proxyAddr);
                binding.BypassProxyOnLocal = false;
                binding.UseDefaultWebProxy = false;
                App.ProxyAddress = proxyAddr;
            }

            var address = new EndpointAddress(Resource.FsBinding);
            var channelFactory = new ChannelFactory<IFileService>(binding, address);
            return channelFactory.CreateSingleChannel();
        }
        
        /// <summary>
        /// Marks the check failed, stores the message to show and logs the raw exception text to
        /// Diagnostic and the status bar; it always returns false so catch blocks can return its
        /// value directly.
        /// </summary>
        private bool HandleException(Exception ex, TestConnectivityViewModel action, string errorMesage)
        {
            action.ActionResult = false;
            action.Message = errorMesage;
            Diagnostic.Error(ex.Message);
            StatusBarUtils.Error(ex.Message);
            return false;
        }
    }
}
