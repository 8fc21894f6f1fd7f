/*
 * Checks streaming in both directions. CanDownloadFromAwardingBody and CanUploadToAwardingBody
 * call a remote File Service through a streamed MTOM channel built in the constructor.
 * TestDownload and TestUpload are the local counterparts, sending and accepting a zero-filled
 * buffer of Constants.StreamTestBuffer bytes. A transfer passes only when exactly that many bytes
 * arrive, and any exception in the remote checks is logged and counted as a failure.
 */
using System;
using System.IO;
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Utils;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, Namespace = "http://evsanor.com/DashboardStreamServiceTest/2012/07")]
    public class EcStreamServiceTest : IEcStreamServiceTest, IDisposable
    {
        private readonly IFileService fsService;
        private ChannelFactory<IFileService> fsFactory;

        public EcStreamServiceTest()
        {
            fsService = GetFileService();
        }

        public bool CanDownloadFromAwardingBody()
        {
            try
            {
                // The integer argument only sets the initial capacity, so the stream starts empty
                // and its final length equals the number of bytes copied.
                using (Stream receivedStream = new MemoryStream(Constants.StreamTestBuffer))
                {
                    using (var downloadStream = fsService.TestDownload())
                        downloadStream.CopyTo(receivedStream);

                    // Receiving either fewer or more bytes than the test buffer counts as a
                    // failure.
                    return receivedStream.Length == Constants.StreamTestBuffer;
                }
            }
            catch (Exception ex)
            {
                Diagnostic.Write(ex);
                return false;
            }
        }

        public bool CanUploadToAwardingBody()
        {
            try
            {
                // Sends a zero-filled buffer of the test size; the returned flag is the remote
                // side's verdict.
                using (var source = new MemoryStream(new byte[Constants.StreamTestBuffer]))
                {
                    return fsService.TestUpload(source);
                }
            }
            catch (Exception ex)
            {
                Diagnostic.Write(ex);
                return false;
            }
        }

        public Stream TestDownload()
        {
            return new MemoryStream(new byte[Constants.StreamTestBuffer]);
        }

        public bool TestUpload(Stream data)
        {
            using (var helper = new MemoryStream(Constants.StreamTestBuffer))
            {
                var buffer = new byte[Constants.UploadBuffer];
                int count = data.Read(buffer, 0, Constants.UploadBuffer);
                // Reading stops at end of stream or once the copy passes the expected size plus
                // 1000 bytes, which bounds how much is buffered. For example, an input of exactly
                // StreamTestBuffer bytes is copied whole and returns true. Anything larger stops
                // early and returns false.
                while (count > 0 && helper.Length < Constants.StreamTestBuffer + 1000)
                {
                    helper.Write(buffer, 0, count);
                    count = data.Read(buffer, 0, Constants.UploadBuffer);
                }

                return helper.Length == Constants.StreamTestBuffer;
            }
        }

        public bool ReportTestCompletion()
        {
            return true;
        }

        public void PingEcStreamService()
        {

        }

        private IFileService GetFileService()
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                MessageEncoding = WSMessageEncoding.Mtom,
                // Set receive limit to 100mb.
                MaxReceivedMessageSize = Constants.StreamTestBuffer * 5000,
                // Enable Streaming.
                TransferMode = TransferMode.Streamed
            };

            // A configured proxy replaces the system default proxy and is used even for local
            // addresses. With no proxy address, the binding keeps its defaults.
            if (!string.IsNullOrWhiteSpace(App.ProxyAddress))
            {
                binding.ProxyAddress = new Uri(App.ProxyAddress);
                binding.BypassProxyOnLocal = false;
                binding.UseDefaultWebProxy = false;
            }

            var fsEndpointAddress = new EndpointAddress(Resource.FsBinding);
            fsFactory = new ChannelFactory<IFileService>(binding, fsEndpointAddress);
            return fsFactory.CreateChannel();
        }

        /// <summary>
        /// Called by WCF when it releases this instance; the File Service factory goes with its
        /// channel.
        /// </summary>
        public void Dispose()
        {
            fsFactory.Abort();
        }
      
    }
     
}
