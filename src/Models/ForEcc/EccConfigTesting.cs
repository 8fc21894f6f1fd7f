/*
 * Runs a fixed set of checks for the ECC client on a background task and reports each one through
 * the base class's start and end events. Start checks the address, builds a duplex channel to the
 * ECS console service through Create, and then invokes every entry of testActions. FindEcs is the
 * only test that uses that channel, so Start must create the channel before the task runs. When
 * the connectivity test fails, HandleEcsException writes a message onto the test's view model and
 * drops the shared channel factory, so the next Create builds a new one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CYTENIA.Advance.TDP.DT.Utils;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcc
{
    public class EccConfigTesting : CommonConfigTesting
    {
        /// <summary>
        /// Test steps keyed 0 to 3. Each returns pass or fail, but Start discards the returned
        /// value, so results reach listeners only through the view models handed to RaiseStart.
        /// </summary>
        private readonly IDictionary<int, Func<bool>> testActions;

        public EccConfigTesting()
        {
            testActions = new Dictionary<int, Func<bool>>
            {
                { 0, FindEcs },
                { 1, VerifyNetVersion },
                { 2, () => CanWriteInMyDocuments("Cytenia.Advance.Tdp.ExamCentreConsole") },
                { 3, () => LoadSystemInfo(ClientType.ECC) != null }
            };
        }

        /// <summary>
        /// Set to true before the background task is queued and back to false on that task after
        /// RaiseEnd, so it changes on a thread other than the caller's.
        /// </summary>
        public bool TestRunning { get; private set; }

        public override int ActionsCount
        {
            get { return testActions.Count; }
        }

        private string addr;
        private IEcConsoleServiceTest ecConsoleServiceClient;

        public void Start(string address, ClientSettings settings)
        {
            // Null and empty addresses both throw here. Other malformed addresses throw later,
            // from the EndpointAddress constructor in Create, which still runs inside Start.
            if (string.IsNullOrEmpty(address))
                throw new ArgumentNullException("address");

            addr = address;

            ecConsoleServiceClient = Create(addr, new DummyCallback());

            TestRunning = true;

            Task.Factory.StartNew(() =>
            {
                testActions.ForEach(x => x.Value.Invoke());

                RaiseEnd(testActions);

                TestRunning = false;
            });
        }

        private bool VerifyNetVersion()
        {
            TestConnectivityViewModel action = new TestConnectivityViewModel
                                              {
                                                  ActionName = LocExtension.GetResourceByKey("CheckIfNetFrameworkExist"),
                                                  ActionResult = true
                                              };

            // The action starts out marked as passed and is then overwritten with the registry
            // result; only a failure adds the hint message.
            RaiseStart(action);
            var result = RegistryValidator.NetFramework4Exist();
            action.ActionResult = result;
            if (!result)
                action.Message = LocExtension.GetResourceByKey("PleaseCheckIfNET4Exist");

            return action.ActionResult.Value;
        }

        private bool FindEcs()
        {
            var testConnectivityViewModel = new TestConnectivityViewModel { ActionName = LocExtension.GetResourceByKey("TestConnectToEcs") };
            RaiseStart(testConnectivityViewModel);
            try
            {
                // A successful ping is the pass condition. The channel is closed right after,
                // while the factory stays cached for later Create calls.
                ecConsoleServiceClient.PingConsole();
                ((IClientChannel)ecConsoleServiceClient).Close();

                testConnectivityViewModel.ActionResult = true;
                return true;
            }
            catch (EndpointNotFoundException ex)
            {
                // Endpoint-not-found and timeout failures name the address, while faults and other
                // communication errors pass the service's own message through. These catches must
                // precede CommunicationException, from which EndpointNotFoundException and
                // FaultException derive.
                HandleEcsException(ex, testConnectivityViewModel, string.Format(LocExtension.GetResourceByKey("ConnectToEcsFail"), addr));
                return false;
            }
            catch (TimeoutException ex)
            {
                HandleEcsException(ex, testConnectivityViewModel, string.Format(LocExtension.GetResourceByKey("ConnectToEcsFail"), addr) + ". " + LocExtension.GetResourceByKey("TimeOut"));
                return false;
            }
            catch (FaultException ex)
            {
                HandleEcsException(ex, testConnectivityViewModel, ex.Message);
                return false;
            }
            catch (CommunicationException ex)
            {
                HandleEcsException(ex, testConnectivityViewModel, ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                HandleEcsException(ex, testConnectivityViewModel, string.Format(LocExtension.GetResourceByKey("ConnectToEcsFail"), addr) + ". " + LocExtension.GetResourceByKey("UnknownError"));
                return false;
            }
        }

        private void HandleEcsException(Exception ex, TestConnectivityViewModel action, string errorMesage)
        {
            StatusBar.StatusBarUtils.Error(ex.Message);
            Console.WriteLine("################" + ex.Message);
            action.ActionResult = false;
            action.Message = errorMesage;
            // Abort, unlike Close, also succeeds on a faulted factory. Nulling the field makes the
            // next Create build a fresh factory.
            chanellFactory.Abort();
            chanellFactory = null;
        }


        public IEcConsoleServiceTest Create(string address, IEcConsoleNotification callbackHandler)
        {
            // The address and callback are used only when no factory is cached. Until
            // HandleEcsException clears the field, later calls reuse the existing factory and its
            // endpoint.
            if (chanellFactory == null)
            {
                // No security, an ordered reliable session, and one-day receive and inactivity
                // timeouts. This matches the binding EcConsoleServiceHost exposes, and the two
                // must stay compatible for the connection to succeed.
                var netTcpBinding = new NetTcpBinding(SecurityMode.None)
                {
                    ReceiveTimeout = new TimeSpan(1, 0, 0, 0),
                    ReliableSession = { Ordered = true, InactivityTimeout = new TimeSpan(1, 0, 0, 0) },
                };
                var ecEndpointAddress = new EndpointAddress(address);
                chanellFactory = new DuplexChannelFactory<IEcConsoleServiceTest>(new InstanceContext(callbackHandler), netTcpBinding, ecEndpointAddress);
            }

            return chanellFactory.CreateChannel();
        }

        private DuplexChannelFactory<IEcConsoleServiceTest> chanellFactory;
    }
}
