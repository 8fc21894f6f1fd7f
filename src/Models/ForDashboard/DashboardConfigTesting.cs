/*
 * Runs the dashboard client's setup checks as numbered steps on a background task and reports each
 * one through a TestConnectivityViewModel. Start stores the address and optional settings, stops
 * hosts left from an earlier run, then invokes the steps in key order: reach the ECS service and
 * record its stream address, check for .NET 4, check write access to My Documents, start the local
 * dashboard service host, and gather system info merged with what the server returns. Every server
 * call goes through CreateClient, which builds a new net.tcp channel to dashboardAddress. Server
 * failures go through HandleEcsException, which marks the current action failed. RaiseEnd and
 * clearing TestRunning follow the last step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.StatusBar;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForDashboard
{
   internal class DashboardConfigTesting : CommonConfigTesting
   {
      /// <summary>
      /// Maps each step number to its check; Start runs them in ascending key order, and each
      /// returns whether it passed.
      /// </summary>
      private readonly IDictionary<int, Func<bool>> testActions;
      /// <summary>
      /// Set by Start and read by CreateClient on every server call, so it must be set before any
      /// step runs.
      /// </summary>
      private string dashboardAddress;
      /// <summary>
      /// Holds only the most recent factory, because CreateClient replaces it on every call.
      /// </summary>
      private ChannelFactory<IEcDashboardServiceTest> channelFactory;

      /// <summary>
      /// Holds the settings passed to Start, or those LoadSystemInfo loads when none were passed;
      /// the server's entry is appended to its HostsSettings.
      /// </summary>
      private ClientSettings clientSettings;

      public DashboardConfigTesting()
      {
         // Key order is run order, so step 0 records App.EcAddress before later steps run and
         // system info is gathered last.
         testActions = new Dictionary<int, Func<bool>>
            {
               {0, CheckConnectionToEcs},
               {1, VerifyNetVersion},
               {2, () => CanWriteInMyDocuments("Cytenia.Advance.Tdp.Dashboard")},
               {3, () => StartService(0, new DashboardServiceHost(), LocExtension.GetResourceByKey("StartDashboardService"), LocExtension.GetResourceByKey("FailToStartDashboardService"),true)},
               {4, () => LoadSystemInfo(ClientType.Dashboard) !=null} 
            };
      }

      public bool TestRunning { get; private set; }

      /// <summary>
      /// Returns the number of steps, five here; the setter only forwards to the base and does not
      /// change what this getter returns.
      /// </summary>
      public override int ActionsCount
      {
         get { return testActions.Count; }
         protected set { base.ActionsCount = value; }
      }

      /// <summary>
      /// Settings are stored before the address check, so a call that throws ArgumentNullException
      /// for a null or empty address still replaces them, though no step runs.
      /// </summary>
      public void Start(string address, ClientSettings setttings)
      {
         clientSettings = setttings;
         if (string.IsNullOrEmpty(address))
            throw new ArgumentNullException("address");
         dashboardAddress = address;
         TestRunning = true;
         // Runs synchronously before the task starts, so hosts from an earlier run are stopped
         // before step 3 starts the dashboard host again.
         StopService();
         // Start returns at once; TestRunning stays true until RaiseEnd has been raised on the
         // worker thread.
         Task.Factory.StartNew(() =>
                                  {
                                     testActions.OrderBy(x => x.Key).ForEach(actions => actions.Value.Invoke());
                                     RaiseEnd(testActions);
                                     TestRunning = false;
                                  });
      }

      public void StopService()
      {
         // Stops each host in StartedHosts in key order and reports each one with the stop or
         // stop-failure text.
         StartedHosts.OrderBy(x => x.Key).ForEach(actions => StopService(actions.Key, LocExtension.GetResourceByKey("ServiceStop"), LocExtension.GetResourceByKey("ServiceStopFail")));
      }

      /// <summary>
      /// Runs as step 4 on the worker thread. It returns the local settings even when the server
      /// does not answer; only the action's ActionResult shows whether the server replied.
      /// </summary>
      protected override ClientSettings LoadSystemInfo(ClientType type)
      {
         var testAction = new TestConnectivityViewModel { ActionName = LocExtension.GetResourceByKey("CheckSysInfo") };
         RaiseStart(testAction);
         if (clientSettings == null)
            clientSettings = ClientSettingsHelper.GetSistemInfo(type);
         var ecsSettings = GetEcsInfo(testAction);
         // Contains uses ClientSettings.Equals, which compares computer name and scan type, so
         // repeated runs add the server entry only once; a server that did not answer adds none.
         if (ecsSettings != null && !clientSettings.HostsSettings.Contains(ecsSettings))
            clientSettings.HostsSettings.Add(ecsSettings); 
         // The collection and result are updated on the UI dispatcher, and RaiseStart is raised
         // again with the same object; the update is queued, so this method can return before it
         // runs.
         Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                                       {
                                                          testAction.ClientSettings.Add(clientSettings);
                                                          testAction.ActionResult = ecsSettings != null;
                                                          RaiseStart(testAction);
                                                       }));
         return clientSettings;
      }

      private bool VerifyNetVersion()
      {
         // ActionResult starts true and is then overwritten by the registry check, so the .Value
         // read below never sees null.
         TestConnectivityViewModel testAction = new TestConnectivityViewModel { ActionName =LocExtension.GetResourceByKey("CheckIfNetFrameworkExist"), ActionResult = true };
         RaiseStart(testAction);
         bool exist = RegistryValidator.NetFramework4Exist();
         testAction.ActionResult = exist;
         if (!exist)
            testAction.Message = LocExtension.GetResourceByKey("PleaseCheckIfNET4Exist");
         return testAction.ActionResult.Value;
      }

      private bool CheckConnectionToEcs()
      {
         var testConnectivityViewModel = new TestConnectivityViewModel { ActionName = LocExtension.GetResourceByKey("ConnectToEcs") };
         
         // RaiseStart is inside the try, so an exception it throws is also reported on this
         // action.
         try
         {
            RaiseStart(testConnectivityViewModel);
            IEcDashboardServiceTest ecDashboardServiceTestClient = CreateClient(dashboardAddress);
            // WCF opens the channel on its first call, so connection errors surface here rather
            // than in CreateClient; on failure App.EcAddress keeps its previous value.
            App.EcAddress = ecDashboardServiceTestClient.GetEcStreamServiceAddress();
            testConnectivityViewModel.ActionResult = true;
            return true;
         }
         catch (EndpointNotFoundException ex)
         {
            HandleEcsException(ex, testConnectivityViewModel, string.Format(LocExtension.GetResourceByKey("ErrorConnectToEcs"), LocExtension.GetResourceByKey("UnknownError")));
            return false;
         }
         catch (TimeoutException ex)
         {
            HandleEcsException(ex, testConnectivityViewModel, string.Format(LocExtension.GetResourceByKey("ErrorConnectToEcs"), LocExtension.GetResourceByKey("TimeOut")));
            return false;
         }
         catch (FaultException ex)
         {
            HandleEcsException(ex, testConnectivityViewModel, ex.Message);
            return false;
         }
         catch (CommunicationException ex)
         {
            // Reached only for other communication errors, because EndpointNotFoundException and
            // FaultException derive from CommunicationException and are caught above.
            HandleEcsException(ex, testConnectivityViewModel, ex.Message);
            return false;
         }
         catch (Exception ex)
         {
            HandleEcsException(ex, testConnectivityViewModel, string.Format(LocExtension.GetResourceByKey("ErrorConnectToEcs"), LocExtension.GetResourceByKey("UnknownError")));
            return false;
         }
      }

      /// <summary>
      /// Errors here are logged and shown on the system-info action, and give null.
      /// </summary>
      private ClientSettings GetEcsInfo(TestConnectivityViewModel action)
      {
         try
         {
            IEcDashboardServiceTest ecDashboardServiceTestClient = CreateClient(dashboardAddress);
            // Building a new channel aborts the factory that step 0 used.
            return ecDashboardServiceTestClient.PingDashboard();
         }
         catch (EndpointNotFoundException ex)
         {
            HandleEcsException(ex, action, string.Format(LocExtension.GetResourceByKey("ErrorConnectToEcs"), LocExtension.GetResourceByKey("EndpointNotFound")));
            return null;
         }
         catch (TimeoutException ex)
         {
            HandleEcsException(ex, action, string.Format(LocExtension.GetResourceByKey("ErrorConnectToEcs"), LocExtension.GetResourceByKey("TimeOut")));
            return null;
         }
         catch (FaultException ex)
         {
            HandleEcsException(ex, action, ex.Message);
            return null;
         }
         catch (CommunicationException ex)
         {
            HandleEcsException(ex, action, ex.Message);
            return null;
         }
         catch (Exception ex)
         {
            HandleEcsException(ex, action,
               string.Format(LocExtension.GetResourceByKey("ErrorConnectToEcs"),
                             LocExtension.GetResourceByKey("UnknownError")));
            return null;
         }
      }

      private void HandleEcsException(Exception ex, TestConnectivityViewModel action, string errorMesage)
      {
         // With no action to mark, the exception is dropped without being logged.
         if (action == null)
            return;
         Diagnostic.Write(ex);
         action.ActionResult = false;
         // The status bar gets the raw exception text, while the action shows the localized
         // errorMesage.
         StatusBarUtils.Error(ex.Message);
         Console.WriteLine("################" + ex.Message);
         action.Message = errorMesage;
      }

      private IEcDashboardServiceTest CreateClient(string dashboardAddr)
      {
         // Security is off and an ordered reliable session is on; the service endpoint needs a
         // matching binding for the channel to open.
         var netTcpBinding = new NetTcpBinding(SecurityMode.None) { ReliableSession = { Ordered = true, Enabled = true } };

         var address = new EndpointAddress(dashboardAddr);
         // The factory of the previous call is aborted with its channels before it is replaced.
         if (channelFactory != null)
            channelFactory.Abort();
         channelFactory = new ChannelFactory<IEcDashboardServiceTest>(netTcpBinding, address);
         return channelFactory.CreateChannel();
      }

   
   }

    
}
