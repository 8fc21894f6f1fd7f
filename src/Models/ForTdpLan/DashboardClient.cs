using System;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.ForDashboard;
using CYTENIA.Advance.TDP.DT.Models.Shared;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
    /// <summary>
    /// Client implementation for the Dashboard Client 
    /// </summary>
    class DashboardClient
    {
        /// <summary>
        /// Holds a channel only while a call is in progress; Ping and GetStreamServiceAddress set
        /// it back to null afterwards.
        /// </summary>
        private IDashboardServiceTest client;
        private string errorCode;
        private string clientAddress;

        public string Address
        {
            set
            { 
                clientAddress = value;
            }
        }

        public string ErrorCode
        {
            get { return errorCode; }
        }


        /// <summary>
        /// Gets a value whether the channel is opened or not
        /// </summary>
        public bool IsConnected
        {
            // A channel that exists but is faulted or closed counts as disconnected.
            get { return client != null && ((IClientChannel)client).State == CommunicationState.Opened; }
        }       

        /// <summary>
        /// Creates a new connection channel with the Awarding Body Dashboard
        /// </summary>
        public void Connect()
        {
            client = CreateClient(new DashboardServiceCallback());
        }

        /// <summary>
        /// Test if the dashboard address is available
        /// </summary>
        /// <returns>True if the address is available or false otherwise</returns>
        public bool Ping()
        {
            // Every call builds a new channel, and CreateClient first disconnects any old one.
            Connect();
            try
            {
                // The channel opens implicitly on this first call, so connection failures surface
                // here and not in Connect.
                client.Ping();
                CloseClient();                
                return true;
            }
            catch(Exception ex)
            {
                Diagnostic.Write(ex);
                // A faulted channel cannot be closed cleanly, so it is aborted.
                AbortClient();               
                return false;
            }
            finally
            {
                client = null;
            }
        }

        /// <summary>
        /// Gets from the Dashboard the Address to use as Stream Server.
        /// </summary>
        /// <returns></returns>
        public string GetStreamServiceAddress()
        {
            Connect();
            try
            {
                // Returns an empty string on any failure, never null, unless the service itself
                // returns null.
                var result = client.GetPakageDownloadAddress();
                CloseClient();            
                return result;
            }
            catch (Exception ex)
            {
                Diagnostic.Write(ex);                
                AbortClient();            
            }
            finally
            {
                client = null;
            }

            return string.Empty;
        }

        /// <summary>
        /// Call the operation Login in the remote dashboard
        /// </summary>
        /// <returns>The ClientSettings for this Client</returns>
        public ClientSettings Login()
        {
            Connect();
            try
            {
                // errorCode is cleared first, so a stale code from an earlier failure cannot
                // outlive a successful login.
                errorCode = null;
                // Unlike Ping, the channel stays open after a successful login so that the
                // dashboard can call back through it.
                return client.Login();
            }
            catch(Exception ex)
            {
                Diagnostic.Write(ex);
                // Known communication failures return the default value with ErrorCode set; any
                // other exception is rethrown to the caller.
                if (!HandleException(ex)) throw;
                return default(ClientSettings);
            }
        }       

        /// <summary>
        /// Disconnect to the remote address.
        /// </summary>
        public void Disconnect()
        {
            if (!IsConnected)
            {
                client = null;
                return;
            }

            try
            {
                // Close can itself throw a CommunicationException when the remote end has gone;
                // the channel is then aborted instead.
                CloseClient();
            }
            catch (CommunicationException ex)
            {
                Diagnostic.Write(ex);                
                AbortClient();
            }
            finally
            {
                client = null;
            }
        }

        /// <summary>
        /// Handles a exception to determine the error and the process
        /// to handle it.
        /// </summary>
        /// <param name="ex">The exception to handle</param>
        /// <returns>A value whether this error must be re thrown</returns>
        private bool HandleException(Exception ex)
        {
            // Aborts rather than closes, because the channel that raised the exception may be
            // faulted.
            if(client != null) AbortClient();
            client = null;

            var fault = ex as FaultException;
            if (fault != null)
            {
                // A fault's code name is passed on as the error code; transport failures map to
                // fixed keys instead.
                errorCode = fault.Code.Name;
                return true;
            }

            if (ex is EndpointNotFoundException)
            {
                errorCode = "Exception_DashboardCommunicationFailed";
                return true;
            }

            if (ex is CommunicationException)
            {
                errorCode = "Exception_ConnectionFailed";
                return true;
            }

            if (ex is TimeoutException)
            {
                errorCode = "Exception_Timeout";
                return true;
            }            

            return false;
        }

        #region Helper Methods

        #region Communication

        /// <summary>
        /// Create a new Dashboard Client object to a remote address
        /// </summary>
        /// <param name="callback">The callback instance implementation</param>
        /// <returns>The channel object to call the remote service</returns>
        private IDashboardServiceTest CreateClient(DashboardServiceCallback callback)
        {
            // Disconnect runs before the new channel is made, so an open channel is never left
            // orphaned.
            Disconnect();

            // One-day receive and inactivity timeouts keep the duplex session alive for the whole
            // test; ordered reliable messaging keeps callbacks in sequence.
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                ReceiveTimeout = new TimeSpan(1,0,0,0),
                ReliableSession =
                {
                    Ordered = true,
                    InactivityTimeout = new TimeSpan(1 ,0 ,0 ,0)
                }
            };

            var address = new EndpointAddress(clientAddress);
            var context = new InstanceContext(callback);
            var factory = new DuplexChannelFactory<IDashboardServiceTest>(context, binding, address);
            return factory.CreateSingleChannel();
        }

        /// <summary>
        /// Close the connections for this client
        /// </summary>
        private void CloseClient()
        {
            ((ICommunicationObject)client).Close();
        }

        /// <summary>
        /// Forces close the channel connection
        /// </summary>
        private void AbortClient()
        {
            ((IClientChannel)client).Abort();
        }

        #endregion

        #endregion
    }
}
