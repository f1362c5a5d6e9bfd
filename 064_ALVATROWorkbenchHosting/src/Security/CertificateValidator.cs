/*
 * Registers a single process-wide TLS server-certificate callback through ServicePointManager. For
 * requests whose host and port match the URI given on the first Setup call, a certificate name
 * mismatch is accepted; every other request passes only with no policy errors. Setup uses
 * double-checked locking, so concurrent callers add the handler once.
 */
using System.Net.Security;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System;

namespace ALVATRO.Workbench.Hosting.Security
{
    /// <summary>
    /// Server skip certificate verification provider.
    /// </summary>
    static class CertificateValidator
    {
        private static readonly object sync = new object();

        private static RemoteCertificateValidationCallback callback;

        private static Uri serviceUri;

        internal static void Setup(Uri uri)
        {
            if (CertificateValidator.callback == null)
            {
                lock (sync)
                {
                    if (CertificateValidator.callback == null)
                    {
                        // The first caller's URI is kept; later Setup calls with another URI
                        // change nothing.
                        CertificateValidator.serviceUri = uri;
                        CertificateValidator.callback = OnServerCertificateValidation;
                        ServicePointManager.ServerCertificateValidationCallback += CertificateValidator.callback;
                    }
                }
            }
        }

        private static bool OnServerCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            var request = sender as HttpWebRequest;
            if (request == null || serviceUri == null
                || Uri.Compare(request.RequestUri, serviceUri, UriComponents.HostAndPort, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            }
            // Server certificate subject mistmatch is ignored.
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                return true;
            }
            // Reached only without the name-mismatch bit, so any other error, such as a chain
            // error, rejects.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
