/*
 * Checks whether the configured licensing services endpoint answers a connectivity request over a
 * WCF basic HTTP binding, optionally cancellable through a token. Check returns a pair: whether
 * the service replied with status code 0, and the exception that ended the attempt, or null.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Threading;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.Workbench.Hosting.CheckConnectivity;

namespace ALVATRO.Workbench.Hosting.Licensing.Controllers
{
    static class Connectivity
    {
        private const string Https = "https";

        private const string ServiceName = "/checkconnectivityservice/CheckConnectivityService";

        internal static Tuple<bool, Exception> Check(CancellationToken token) 
        {
            // Not configured, or configured with a blank address, means not reachable with no
            // exception.
            if (License.GetJonasServicesUri(out var uriText, out var timeOut))
            {
                if(string.IsNullOrWhiteSpace(uriText))
                {
                    return Tuple.Create<bool, Exception>(false, null);
                }

                // A base address gets the service path appended. An address already ending in that
                // path, in any letter case, is used as is.
                if (!uriText.EndsWith(Connectivity.ServiceName, StringComparison.InvariantCultureIgnoreCase))
                {
                    uriText += Connectivity.ServiceName;
                }

                Uri address = new Uri(uriText);

                // HTTPS addresses use transport security and any other scheme uses none. The
                // configured timeout is in seconds.
                BasicHttpBinding binding = new BasicHttpBinding(Https.Equals(address.Scheme, StringComparison.InvariantCultureIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
                binding.SendTimeout = TimeSpan.FromSeconds(timeOut);
                binding.UseDefaultWebProxy = true;

                var client = new EndpointAddress(address);

                using (var channel = new CheckConnectivityServiceClient(binding, client))
                {
                    try
                    {
                        // ServicePointManager is process-wide, so this setting also affects other
                        // HTTP traffic in the process.
                        ServicePointManager.Expect100Continue = !Https.Equals(address.Scheme, StringComparison.InvariantCultureIgnoreCase);

                        // When the token is cancelled, the registered callback aborts the thread
                        // blocked in the service call, which lands in the ThreadAbortException
                        // handler. An uncancellable token registers nothing.
                        using (token != CancellationToken.None ? (IDisposable)token.Register(Thread.CurrentThread.Abort) : null)
                        {
                            genericResponseBean response = channel.checkConnectivity();

                            // Reachable only when a response arrived with status code 0. Any other
                            // code counts as not reachable, with no exception.
                            return Tuple.Create<bool, Exception>(response != null && response.statusCode == 0, null);
                        }
                    }
                    catch (ThreadAbortException e)
                    {
                        Logger.Information(14u, string.Format(Messages.ConnectivityCheckAborted, address.OriginalString), string.Empty);
                        return Tuple.Create<bool, Exception>(false, e);
                    }
                    catch (CommunicationException ce)
                    {
                        Logger.Error(14u, string.Format(Messages.ConnectivityCheckCommunicationError, address.OriginalString), string.Empty, ce.InnerException ?? ce);
                        channel.Abort();
                        return Tuple.Create<bool, Exception>(false, ce);
                    }
                    catch (TimeoutException te)
                    {
                        Logger.Error(14u, string.Format(Messages.ConnectivityCheckTimeoutError, address.OriginalString), string.Empty, te);
                        channel.Abort();
                        return Tuple.Create<bool, Exception>(false, te);
                    }

                }
            }

            return Tuple.Create<bool, Exception>(false, null);
        }
    }
}
