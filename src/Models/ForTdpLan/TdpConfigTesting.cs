/*
 * Runs a fixed sequence of machine and connectivity checks for the TDP client on a background
 * task, then reports the whole set through RaiseEnd. Each check builds a
 * TestConnectivityViewModel, publishes it with RaiseStart, and then sets its result and message on
 * that same object. The checks share state through fields: Start stores the dashboard address,
 * GetStreamServiceAddressFromInvigilator stores the stream service address, and the three
 * centre-service checks use that stored address. For this reason the checks run in key order. A
 * failed check does not stop the ones after it, and exceptions from network calls are caught
 * inside each check and logged to Diagnostic and the status bar.
 */
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    internal class TdpConfigTesting : CommonConfigTesting
    {
        /// <summary>
        /// Maps a step number to the check it runs; Start invokes the checks in ascending key
        /// order, so the keys set the order and the gaps between them do not matter.
        /// </summary>
        private readonly IDictionary<int, Func<bool>> testActions;

        /// <summary>
        /// Dashboard endpoint given to Start; every DashboardClient created here points at it.
        /// </summary>
        private string dashboardAddress;
        /// <summary>
        /// Empty until step 3 stores the stream service address the dashboard returns; steps 4 to 6
        /// build their stream clients from it.
        /// </summary>
        private string packageDownloadAddress;
        /// <summary>
        /// May arrive through Start or stay null until LoadSystemInfo loads it; the dashboard login
        /// gets added to its HostsSettings.
        /// </summary>
        private ClientSettings clientSettings;

        public TdpConfigTesting()
        {
            testActions = new Dictionary<int, Func<bool>>
            {
                { 1 , VerifyScreenResolution },
                { 2 , VerifyMediaPlayer },
                { 3 , GetStreamServiceAddressFromInvigilator },
                { 4 , ConnectToCentreService },
                { 5 , DownloadPackageFromCentreService },
                { 6 , UploadResponsesToCentreService },
                { 7 , () => CanWriteInMyDocuments("Cytenia.Advance.Tdp.Client") },
                {9  , VerifyNetVersion },
                { 10 , ()=> LoadSystemInfo(ClientType.TDP) != null } // This should always be last because opens a wcf connection.
            };
        }

        /// <summary>
        /// Is true from the moment Start schedules the task until every check has run and RaiseEnd
        /// has returned.
        /// </summary>
        public bool TestRunning
        {
            get;
            private set;
        }

        /// <summary>
        /// Counts the registered checks, so progress totals follow the dictionary; the setter only
        /// passes the value on to the base class.
        /// </summary>
        public override int ActionsCount
        {
            get
            {
                return testActions.Count;
            }

            protected set
            {
                base.ActionsCount = value;
            }
        }

        /// <summary>
        /// Returns as soon as the checks are scheduled; results arrive through the RaiseStart and
        /// RaiseEnd events on a thread-pool thread.
        /// </summary>
        public void Start(string address, ClientSettings settings)
        {
            clientSettings = settings;

            // The settings are stored before this check, so they are kept even when the address is
            // rejected with an exception.
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentNullException("address");
            }

            dashboardAddress = address;
            TestRunning = true;
            Task.Factory.StartNew(() =>
            {
                // Sorting is needed because a Dictionary does not promise to enumerate in
                // insertion order; each check's bool return value is ignored here.
                testActions.OrderBy(x => x.Key)
                           .ForEach(actions => actions.Value.Invoke());
                base.RaiseEnd(testActions);

                TestRunning = false;
            });
        }

        /// <summary>
        /// Uses the settings passed to Start, or loads them for the given client type, then logs in
        /// to the dashboard to show that it can be reached.
        /// </summary>
        protected override ClientSettings LoadSystemInfo(ClientType type)
        {
            if (clientSettings == null)
            {
                clientSettings = ClientSettingsHelper.GetSistemInfo(type);
            }

            var testViewModel = new TestConnectivityViewModel
            {
                ActionName = "ConnectToInvigilator".GetResourceByKey(),
                ActionResult = true
            };

            // The view model carries the settings, so they show up with this check's result.
            testViewModel.ClientSettings.Add(clientSettings);
            try
            {
                var invigilatorClient = new DashboardClient() { Address = dashboardAddress };
                var login = invigilatorClient.Login();
                if (login == null)
                {
                    testViewModel.ActionResult = false;
                    testViewModel.Message = "ErrorConnectToInvigilator".GetResourceByKey();
                    base.RaiseStart(testViewModel);
                    return null;
                }

                // Adds the login to HostsSettings only when no equal entry is already there, so
                // running the test again adds no duplicate.
                if (!clientSettings.HostsSettings.Contains(login))
                {
                    clientSettings.HostsSettings.Add(login);
                }
                base.RaiseStart(testViewModel);
                invigilatorClient.Disconnect();
                return null;
            }
            catch (Exception ex)
            {
                base.RaiseStart(testViewModel);
                Diagnostic.Error(ex.Message);
                StatusBarUtils.Error(ex.Message);
                testViewModel.ActionResult = false;
                testViewModel.Message = "ErrorConnectToInvigilator".GetResourceByKey();
                return null;
            }
        }

        private bool VerifyNetVersion()
        {

            var testViewModel = new TestConnectivityViewModel
            {
                ActionName = "CheckIfNetFrameworkExist".GetResourceByKey(),
                ActionResult = true
            };

            RaiseStart(testViewModel);
            // Only checks that the v4 Full setup key exists in the registry; no version number is
            // read.
            var result = RegistryValidator.NetFramework4Exist();

            testViewModel.ActionResult = result;
            if (!result)
            {
                testViewModel.Message = "PleaseCheckIfNET4Exist".GetResourceByKey();
            }

            return testViewModel.ActionResult.Value;
        }

        /// <summary>
        /// Starts with no ActionResult, which is set only once the dashboard has answered or the
        /// call has thrown.
        /// </summary>
        private bool GetStreamServiceAddressFromInvigilator()
        {
            var testViewModel = new TestConnectivityViewModel
            {
                ActionName = "ConnectToInvigilator".GetResourceByKey(),
            };
            RaiseStart(testViewModel);
            try
            {
                var dashboardClient = new DashboardClient() { Address = dashboardAddress };
                packageDownloadAddress = dashboardClient.GetStreamServiceAddress();
                dashboardClient.Disconnect();
                // A null, empty or whitespace address fails the check and leaves the field without
                // a usable address, so steps 4 to 6 will fail when they try to connect.
                if (string.IsNullOrWhiteSpace(packageDownloadAddress))
                {
                    testViewModel.ActionResult = false;
                    testViewModel.Message = "ErrorConnectToInvigilator".GetResourceByKey();
                    return false;
                }

                testViewModel.ActionResult = true;
                return true;
            }
            catch (Exception ex)
            {
                Diagnostic.Error(ex.Message);
                StatusBarUtils.Error(ex.Message);
                testViewModel.ActionResult = false;
                testViewModel.Message = "ErrorConnectToInvigilator".GetResourceByKey();
                return false;
            }
        }

        private bool ConnectToCentreService()
        {
            var testViewModel = new TestConnectivityViewModel
            {
                ActionName = "ConnectToEcs".GetResourceByKey()
            };

            RaiseStart(testViewModel);

            try
            {
                // Pings the stream service at the address from step 3 and closes the client;
                // getting through without an exception is what counts as success.
                var ecStreamService = DashboardCommunicationHelper.CreateStreamClient(packageDownloadAddress);
                ecStreamService.PingEcStreamService();
                CloseClient(ecStreamService);
                testViewModel.ActionResult = true;
                return true;
            }
            catch (Exception ex)
            {
                Diagnostic.Error(ex.Message);
                StatusBarUtils.Error(ex.Message);
                testViewModel.ActionResult = false;
                testViewModel.Message = string.Format("ErrorConnectToEcs".GetResourceByKey(), packageDownloadAddress);
                return false;
            }
        }

        private bool DownloadPackageFromCentreService()
        {
            var testViewModel = new TestConnectivityViewModel
            {
                ActionName = "DownloadFromEcs".GetResourceByKey()
            };

            RaiseStart(testViewModel);

            try
            {
                var ecStreamService = DashboardCommunicationHelper.CreateStreamClient(packageDownloadAddress);
                // The int given here only sets the starting capacity, so the stream's length
                // starts at zero and grows with the copied data.
                using (var memoryStream = new MemoryStream(Constants.StreamTestBuffer))
                {
                    using (var stream = ecStreamService.TestDownload())
                    {
                        stream.CopyTo(memoryStream);
                    }

                    CloseClient(ecStreamService);

                    // Passes only when exactly StreamTestBuffer bytes arrive; a shorter or longer
                    // download falls through to the failure below.
                    if (memoryStream.Length == Constants.StreamTestBuffer)
                    {
                        testViewModel.ActionResult = true;
                        return true;
                    }
                }

                testViewModel.ActionResult = false;
                testViewModel.Message = "ErrorDownloadToEcs".GetResourceByKey();
                return false;
            }
            catch (Exception ex)
            {
                Diagnostic.Error(ex.Message);
                StatusBarUtils.Error(ex.Message);
                testViewModel.ActionResult = false;
                testViewModel.Message = string.Format("ErrorConnectToEcs".GetResourceByKey(), packageDownloadAddress);
                return false;
            }
        }

        private bool UploadResponsesToCentreService()
        {
            var testViewModel = new TestConnectivityViewModel
            {
                ActionName = "UploadToEcs".GetResourceByKey()
            };

            RaiseStart(testViewModel);
            try
            {
                var ecStreamService = DashboardCommunicationHelper.CreateStreamClient(packageDownloadAddress);
                // Sends a zero-filled buffer of StreamTestBuffer bytes; success is the bool the
                // service returns.
                var fakeResponse = new byte[Constants.StreamTestBuffer];
                using (var testStream = new MemoryStream(fakeResponse))
                {
                    bool result = ecStreamService.TestUpload(testStream);
                    CloseClient(ecStreamService);
                    if (result)
                    {
                        testViewModel.ActionResult = true;
                        return true;
                    }
                }

                CloseClient(ecStreamService);
                testViewModel.ActionResult = false;
                testViewModel.Message = "ErrorUploadToEcs".GetResourceByKey();
                return false;
            }
            catch (Exception ex)
            {
                Diagnostic.Error(ex.Message);
                testViewModel.ActionResult = false;
                testViewModel.Message = string.Format("ErrorConnectToEcs".GetResourceByKey(), packageDownloadAddress);
                return false;
            }
        }

        private bool VerifyMediaPlayer()
        {
            var actual = RegistryValidator.GetMPVersion();
            int majorVersion;
            // Parses at most the first two characters, e.g. "12.0.7601" gives 12; an unparseable
            // value leaves majorVersion at 0.
            int.TryParse(string.IsNullOrEmpty(actual) || actual.Length < 2 ? actual : actual.Substring(0, 2), out majorVersion);
            // Needs a version string and a major version of at least 11, so "12.0.7601" passes
            // while a missing key (empty string) or "9.0" fails.
            var mediaPlayerValidated = !string.IsNullOrEmpty(actual) && !(majorVersion < 11);

            RaiseStart(new TestConnectivityViewModel
            {
                ActionName = "CheckWmp".GetResourceByKey(),
                Message = mediaPlayerValidated ? string.Format("InstalledVersion".GetResourceByKey(), actual) :
                    string.Format("RequireVersion".GetResourceByKey(), 11),
                ActionResult = !string.IsNullOrEmpty(actual) && !(majorVersion < 11)
            });

            return mediaPlayerValidated;
        }

        /// <summary>
        /// Requires at least 1024 by 768 on the primary screen; for example 1280 by 720 fails
        /// because its height is below 768.
        /// </summary>
        private bool VerifyScreenResolution()
        {
            // WPF gives these sizes in device-independent units, so on a scaled display they can
            // be smaller than the pixel resolution.
            var width = SystemParameters.PrimaryScreenWidth;
            var heigth = SystemParameters.PrimaryScreenHeight;
            var verification = width >= 1024 && heigth >= 768;
            RaiseStart(new TestConnectivityViewModel
            {
                ActionName = "CheckScreenResolution".GetResourceByKey(),
                Message = verification ? string.Format("CurrentResolutionIs".GetResourceByKey(), width, heigth) :
                    "RequiredResolutionIs".GetResourceByKey(),
                ActionResult = verification
            });

            return verification;
        }
    }
}
