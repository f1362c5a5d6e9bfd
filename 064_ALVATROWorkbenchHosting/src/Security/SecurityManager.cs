using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Security;
using ALVATRO.Workbench.Hosting.Security;
using ALVATRO.Workbench.Hosting.SecAuth4s;

namespace ALVATRO.Workbench.Hosting.Security
{
    /// <summary>
    /// Security manager allows authentifying a user. 
    /// </summary>
    /// <remarks>
    /// Use <see cref="IsAuthenticated"/> property 
    /// to know whether or not a user has been authenticated.
    /// </remarks>
    public class SecurityManager : ISecurityManager
    {
        private const string ServiceName = "cs4sSecAuth_services";
        private const int Port = 8444;
        private const string HostSetting = "Security.SecAuth4sHost";

        private string token;
        private CustomBinding binding;
        private EndpointAddress address;

        /// <summary>
        /// Gets whether or not a user has been authenticated.
        /// </summary>
        public bool IsAuthenticated
        {
            // The token is set only after a fully successful Authenticate or Validate and cleared
            // on logout, so it alone marks the logged-in state.
            get { return this.token != null; }
        }
        /// <summary>
        /// Gets this user name.
        /// </summary>
        public string UserName { get; private set; }
        /// <summary>
        /// Gets the user's email address.
        /// </summary>
        /// <remarks>
        /// This value is determined after a successful user authentification.
        /// </remarks>
        public string EmailAddress { get; private set; }

        public string Token
        {
            get { return this.token; }
        }

        private CustomBinding Binding
        {
            get
            {
                // Built once per instance and shared by every client this manager creates.
                if (binding == null)
                {
                    binding = CreateBinding();
                }
                return binding;
            }
        }

        private EndpointAddress Address
        {
            get
            {
                // Resolved on first use, so later changes to the host setting or DNS are not seen
                // by this instance.
                if (address == null)
                {
                    address = CreateEndpointAddress();
                }
                return address;
            }
        }

        /// <summary>
        /// Raised when a user has been authenticated.
        /// </summary>
        public event EventHandler LoggedIn;

        /// <summary>
        /// Raised when a user is about to log out.
        /// </summary>
        /// <remarks>
        /// The logging out operation can be cancelled via the argument event attribute.
        /// </remarks>
        public event CancelEventHandler LoggingOut;

        /// <summary>
        /// Raised when a user has been successfully logged out.
        /// </summary>
        public event EventHandler LoggedOut;

        /// <summary>
        /// Authenticate a user using its credential provider to retrieve its credential information
        /// such as its name and its password.
        /// </summary>
        /// <param name="credential">Holds the user's credential information.</param>
        /// <returns>
        /// True if success, False otherwise.
        /// </returns>
        public bool Authenticate(NetworkCredential credential)
        {
            // A null credential throws before the certificate callback is set up or any network
            // call is made.
            Requires.NotNull(credential, "credential");

            // Accepts self signed certificate from the server.
            CertificateValidator.Setup(Address.Uri);

            // A fresh client is used per call, and the using block disposes it on every path.
            using (var client = new SecAuth4sPortTypeClient(Binding, Address))
            {
                try
                {
                    var loginResponse = client.cs4s_authenticate(new authenticateRequestElement
                    {
                        loginName = credential.UserName,
                        password = credential.Password
                    });

                    // A result of 0 is success; any other value is logged and the method falls
                    // through to return false.
                    if ((int)loginResponse.result == 0)
                    {
                        var userResponse = client.cs4s_getConnectedUserInfo(new getConnectedUserInfoRequestElement
                        {
                            token = loginResponse.token
                        });

                        // There should be no reason to return something else than success.
                        // If user no profile , it should be empty user profile.
                        if ((int)userResponse.result == 0)
                        {
                            // State is written only after both calls succeed, and before LoggedIn,
                            // so handlers see the new user.
                            this.token = loginResponse.token;
                            this.UserName = userResponse.userInfo.login;
                            this.EmailAddress = userResponse.userInfo.email;

                            Event.Raise(this.LoggedIn, this);
                            return true;
                        }
                        else
                        {
                            ToolPattern.Logging.Logger.Error(0u, userResponse.result.ToString(), "", null);
                        }
                    }
                    else
                    {
                        ToolPattern.Logging.Logger.Error(0u, loginResponse.result.ToString(), "", null);
                    }
                }
                catch (ProtocolException)
                {
                    // Abort before leaving the using block, because Dispose would otherwise try to
                    // close a faulted channel. Other exception types are not caught and reach the
                    // caller.
                    client.Abort();
                    ToolPattern.Logging.Logger.Error(0u, "PROTOCOL", "", null);
                }
                catch (EndpointNotFoundException)
                {
                    client.Abort();
                    ToolPattern.Logging.Logger.Error(0u, "NO_ENDPOINT", "", null);
                }
                catch (System.ServiceModel.Security.SecurityNegotiationException)
                {
                    client.Abort();
                    ToolPattern.Logging.Logger.Error(0u, "SECURITY_NEGOTIATION", "", null);
                }
            }

            return false;
        }

        public void LogoutUser()
        {
            // Without a token nothing happens, and LoggingOut is not raised.
            if (this.token != null)
            {
                var ea = new CancelEventArgs();
                Event.Raise(this.LoggingOut, this, ea);
                if (ea.Cancel)
                {
                    // A cancelled logout keeps the token and leaves the server session open.
                    return;
                }

                using (var client = new SecAuth4sPortTypeClient(Binding, Address))
                {
                    try
                    {
                        var logoutResponse = client.cs4s_closeSession(new closeSessionRequestElement
                        {
                            token = this.token
                        });

                        // Local state is cleared and LoggedOut is raised whenever the call
                        // returns, even with a nonzero result; if the call throws, the state is
                        // kept.
                        this.token = null;
                        this.UserName = null;
                        this.EmailAddress = null;

                        Event.Raise(this.LoggedOut, this);

                        // There should be no reason to return something else than success.
                        if ((int)logoutResponse.result != 0)
                        {
                            ToolPattern.Logging.Logger.Error(0u, logoutResponse.result.ToString(), "", null);
                        }
                    }
                    catch (ProtocolException)
                    {
                        client.Abort();
                        ToolPattern.Logging.Logger.Error(0u, "PROTOCOL", "", null);
                    }
                    catch (EndpointNotFoundException)
                    {
                        client.Abort();
                        ToolPattern.Logging.Logger.Error(0u, "NO_ENDPOINT", "", null);
                    }
                    catch (System.ServiceModel.Security.SecurityNegotiationException)
                    {
                        client.Abort();
                        ToolPattern.Logging.Logger.Error(0u, "SECURITY_NEGOTIATION", "", null);
                    }
                }
            }
        }

        /// <summary>
        /// Validate a user without authenticating it. 
        /// </summary>
        /// <param name="credential">Holds the user's credential information.</param>
        /// <returns>
        /// True is the user provided matches the current user being authenticated; False otherwise.
        /// </returns>
        public bool Validate(NetworkCredential credential)
        {
            Requires.NotNull(credential, "credential");

            // Accepts self signed certificate from the server.
            CertificateValidator.Setup(Address.Uri);

            using (var client = new SecAuth4sPortTypeClient(Binding, Address))
            {
                try
                {
                    var loginResponse = client.cs4s_authenticate(new authenticateRequestElement
                    {
                        loginName = credential.UserName,
                        password = credential.Password
                    });

                    if ((int)loginResponse.result == 0)
                    {
                        // Succeeds only when someone is logged in under the same name, compared
                        // case-sensitively. The token is replaced by the new one and LoggedIn is
                        // not raised. Any other user gets false without a log entry.
                        if (this.token != null && this.UserName == credential.UserName)
                        {
                            this.token = loginResponse.token;
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        ToolPattern.Logging.Logger.Error(0u, loginResponse.result.ToString(), "", null);
                    }
                }
                catch (ProtocolException)
                {
                    client.Abort();
                    ToolPattern.Logging.Logger.Error(0u, "PROTOCOL", "", null);
                }
                catch (EndpointNotFoundException)
                {
                    client.Abort();
                    ToolPattern.Logging.Logger.Error(0u, "NO_ENDPOINT", "", null);
                }
                catch (System.ServiceModel.Security.SecurityNegotiationException)
                {
                    client.Abort();
                    ToolPattern.Logging.Logger.Error(0u, "SECURITY_NEGOTIATION", "", null);
                }
            }

            return false;
        }

        private static CustomBinding CreateBinding()
        {
            // SOAP 1.2 with WS-Addressing August 2004 over HTTPS with anonymous transport
            // authentication, and the message size limits are lifted to int.MaxValue.
            return new CustomBinding(
                new List<BindingElement>(2)
                {
                    new TextMessageEncodingBindingElement
                    {
                        // A new XmlDictionaryReaderQuotas carries the default reader quotas, not
                        // the raised size limits set on the transport.
                        ReaderQuotas = new XmlDictionaryReaderQuotas(),
                        MessageVersion = MessageVersion.Soap12WSAddressingAugust2004,
                        WriteEncoding = Encoding.UTF8
                    },
                    new HttpsTransportBindingElement
                    {
                        AuthenticationScheme = System.Net.AuthenticationSchemes.Anonymous,
                        MaxBufferSize = int.MaxValue,
                        MaxReceivedMessageSize = int.MaxValue
                    }
                }
            );
        }

        private static EndpointAddress CreateEndpointAddress()
        {
            // A configured host (this machine: 127.0.0.1) is taken instead of the first address of the host entry.
            string configuredHost = ApplicationConfigurationAccessor.Current.AppSetting(SecurityManager.HostSetting);
            // An empty or missing setting falls back to the local host's address.
            if (!string.IsNullOrEmpty(configuredHost))
            {
                return new EndpointAddress(string.Format("https://{0}:{1}/{2}", configuredHost, SecurityManager.Port, ServiceName));
            }

            // Only IPv4 addresses are considered, so a host with only IPv6 addresses ends up on
            // the loopback fallback.
            var hostAddress =
                Dns.GetHostEntry(Dns.GetHostName()).AddressList
                 .Where(ip => ip.AddressFamily == AddressFamily.InterNetwork)
                 .FirstOrDefault();
            if (hostAddress == null)
            {
                hostAddress = IPAddress.Parse("127.0.0.1");
            }
            return new EndpointAddress(string.Format("https://{0}:{1}/{2}", hostAddress, SecurityManager.Port, ServiceName));
        }
    }
}
