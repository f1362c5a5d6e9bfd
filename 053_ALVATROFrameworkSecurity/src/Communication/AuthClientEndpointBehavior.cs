/*
 * Adds security-token handling to WCF endpoints on both the client and the service side, for every
 * contract except ISecurityService. On the client, ClientMessageInspector stamps each outgoing
 * request with the token obtained at login and, when the thread principal is a SecurityPrincipal,
 * with its scope id. It then reacts to replies by renewing the token or by reporting an expired
 * one. On the service, DispatchMessageInspector reads those two headers, authenticates the token
 * and renews the matching session. The security manager comes from the service locator, and the
 * configuration system builds instances through the parameterless constructor, so
 * ServiceLocator.Current must be set before the endpoint is opened.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;
using CommonServiceLocator;
using ALVATRO.ToolPattern;
using ALVATRO.Framework.Security.Exceptions;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Security.Exceptions;

namespace ALVATRO.Framework.Security.Communication
{
    /// <summary>
    /// Defines the service behavior for secure calls
    /// </summary>
    public class AuthClientEndpointBehavior : BehaviorExtensionElement, IEndpointBehavior
    {
        #region Inner classes

        /// <summary>
        /// Runs on client channels; it holds the token accessor for its whole lifetime and shares
        /// it with every call on that channel.
        /// </summary>
        private class ClientMessageInspector : IClientMessageInspector
        {
            private readonly ITokenAccessor tokenAccessor;

            internal ClientMessageInspector(ITokenAccessor tokenAccessor)
            {
                // Fails at construction, so a channel is never configured with an inspector that
                // would throw on its first request.
                Requires.NotNull(tokenAccessor, "tokenAccessor");

                this.tokenAccessor = tokenAccessor;
            }

            /// <summary>
            /// Faults that do not extract as TokenNotValidException get no special treatment here
            /// and stay with the normal fault handling.
            /// </summary>
            public void AfterReceiveReply(ref Message reply, object correlationState)
            {
                //reply handling
                if (reply.IsFault)
                {
                    //on tokenexpired
                    TokenNotValidException tnve = ExceptionMessageHelper.ExtractException(ref reply) as TokenNotValidException;
                    if (tnve != null)
                    {
                        // The accessor is told first so its expired state is already in place when
                        // the caller catches the rethrown exception.
                        tokenAccessor.OnTokenExpired();
                        throw tnve;
                    }
                }
                else
                {
                    // Every successful reply renews the token, so a client that keeps calling
                    // keeps its token fresh.
                    tokenAccessor.RenewSecurityToken();
                }
            }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                //attach securitytokenheader to client messages
                ISecurityToken securityToken = tokenAccessor.SecurityTokenAfterLogin;
                // Without a login token the request is sent with neither header; the scope header
                // is only ever added alongside a token.
                if (securityToken != null)
                {
                    TokenMessageHeader securityTokenHeader = TokenMessageHeader.CreateHeader(securityToken.Value);
                    request.Headers.Add(securityTokenHeader.GetUntypedHeader());

                    // SecuritySessionManager.AttachSessionToThread installs this principal type,
                    // so only threads attached to a session send a scope id.
                    SecurityPrincipal currentPrincipal = Thread.CurrentPrincipal as SecurityPrincipal;
                    if (currentPrincipal != null)
                    {
                        request.Headers.Add(SecurityScopeMessageHeader.CreateHeader(currentPrincipal.ScopeId));
                    }
                }
                // No correlation state is needed, so AfterReceiveReply always receives null.
                return null;
            }
        }

        /// <summary>
        /// Runs on the service side; it only inspects requests and leaves replies untouched.
        /// </summary>
        private class DispatchMessageInspector : IDispatchMessageInspector
        {
            private readonly ISecurityManager securityManager;

            internal DispatchMessageInspector(ISecurityManager securityManager)
            {
                this.securityManager = securityManager;
            }

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                TokenMessageHeader tokenMessageHeader = TokenMessageHeader.ReadHeader(request.Headers);
                // A request without a token header passes through here without authentication or
                // session renewal.
                if (tokenMessageHeader != null)
                {
                    //preauthenticate client token locally on format
                    securityManager.Authenticate(SerializableSecurityTokenExtension.AsSerializable(tokenMessageHeader.Content));

                    Guid? scopeId = SecurityScopeMessageHeader.ReadHeader(request.Headers);
                    if (scopeId.HasValue)
                    {
                        // The scope header is honoured only when a token header is present, and
                        // the session is renewed with the token that was just received.
                        securityManager.SessionManager.RenewSession(scopeId.Value, tokenMessageHeader.Content);
                    }                                        
                }
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
            }
        }

        /// <summary>
        /// Carries the Guid directly as a plain header, unlike the token header, which is
        /// serialized to bytes first.
        /// </summary>
        private class SecurityScopeMessageHeader : MessageHeader<Guid>
        {
            internal const string Name = "SecurityScope";
            internal const string Namespace = "http://vendor.example/SecurityScope";

            private SecurityScopeMessageHeader(Guid scopeId)
                : base(scopeId)
            {
            }

            internal static MessageHeader CreateHeader(Guid scopeId)
            {
                SecurityScopeMessageHeader header = new SecurityScopeMessageHeader(scopeId);
                // The fixed name and namespace must match the ones ReadHeader looks up on the
                // other side.
                return header.GetUntypedHeader(Name, Namespace);
            }

            internal static Guid? ReadHeader(MessageHeaders headers)
            {
                int pos = headers.FindHeader(Name, Namespace);
                // A missing header yields null rather than Guid.Empty, so callers can tell "no
                // scope sent" apart from an empty id.
                return pos > -1 ? headers.GetHeader<Guid>(pos) : default(Guid?);
            }
        }
        #endregion
                
        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// Gets the behavior type
        /// </summary>
        public override Type BehaviorType
        {
            get
            {
                // Returning its own type lets the configuration system recognise the element and
                // create the behavior through CreateBehavior.
                return typeof(AuthClientEndpointBehavior);
            }
        }

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="serviceLocator">Service locator instance</param>
        protected AuthClientEndpointBehavior(IServiceLocator serviceLocator)
        {
            Requires.NotNull(serviceLocator, "serviceLocator");

            this.serviceLocator = serviceLocator;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public AuthClientEndpointBehavior() : this(ServiceLocator.Current)
        {
        }

        #region Implementation of IEndpointBehavior

        /// <summary>
        /// Nothing needs to be added to the binding; the inspectors alone carry the headers.
        /// </summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Calls to ISecurityService, which provide the token in the first place, are left
            // without an inspector and so carry no token headers.
            if(clientRuntime.ContractClientType != typeof(ISecurityService))
            {
                // The registered ISecurityManager must also implement ITokenAccessor; otherwise
                // channel setup fails with the exception below.
                ITokenAccessor tokenAccessor = serviceLocator.GetInstance<ISecurityManager>() as ITokenAccessor;
                if (tokenAccessor != null)
                {
                    clientRuntime.MessageInspectors.Add(new ClientMessageInspector(tokenAccessor));
                }
                else
                {
                    throw new InvalidITokenAccessorImplementationException();
                }
            }
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            if (endpoint.Contract.ContractType != typeof(ISecurityService))
            {
                // The dispatch side needs only ISecurityManager, with no ITokenAccessor cast.
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new DispatchMessageInspector(serviceLocator.GetInstance<ISecurityManager>()));
            }
        }
        
        public void Validate(ServiceEndpoint endpoint)
        {

        }
        #endregion

        #region Overrides

        /// <summary>
        /// The new instance resolves its dependencies through ServiceLocator.Current at creation
        /// time.
        /// </summary>
        protected override object CreateBehavior()
        {
            return new AuthClientEndpointBehavior();
        }
        #endregion        
    }
}
