namespace ALVATRO.Workbench.Hosting.SecAuth4s
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class SecAuth4sPortTypeClient : System.ServiceModel.ClientBase<ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType>, ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType
    {
        
        public SecAuth4sPortTypeClient()
        {
        }
        
        public SecAuth4sPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public SecAuth4sPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SecAuth4sPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public SecAuth4sPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_authenticateResponse ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType.cs4s_authenticate(ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_authenticateRequest request)
        {
            return base.Channel.cs4s_authenticate(request);
        }
        
        public ALVATRO.Workbench.Hosting.SecAuth4s.authenticateResponseElement cs4s_authenticate(ALVATRO.Workbench.Hosting.SecAuth4s.authenticateRequestElement authenticateRequestElement)
        {
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_authenticateRequest inValue = new ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_authenticateRequest();
            inValue.authenticateRequestElement = authenticateRequestElement;
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_authenticateResponse retVal = ((ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType)(this)).cs4s_authenticate(inValue);
            return retVal.authenticateResponseElement;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkAuthorizationResponse ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType.cs4s_checkAuthorization(ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkAuthorizationRequest request)
        {
            return base.Channel.cs4s_checkAuthorization(request);
        }
        
        public ALVATRO.Workbench.Hosting.SecAuth4s.checkAuthorizationResponseElement cs4s_checkAuthorization(ALVATRO.Workbench.Hosting.SecAuth4s.checkAuthorizationRequestElement checkAuthorizationRequestElement)
        {
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkAuthorizationRequest inValue = new ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkAuthorizationRequest();
            inValue.checkAuthorizationRequestElement = checkAuthorizationRequestElement;
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkAuthorizationResponse retVal = ((ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType)(this)).cs4s_checkAuthorization(inValue);
            return retVal.checkAuthorizationResponseElement;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkMultAuthorizationResponse ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType.cs4s_checkMultAuthorization(ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkMultAuthorizationRequest request)
        {
            return base.Channel.cs4s_checkMultAuthorization(request);
        }
        
        public ALVATRO.Workbench.Hosting.SecAuth4s.checkMultAuthorizationResponseElement cs4s_checkMultAuthorization(ALVATRO.Workbench.Hosting.SecAuth4s.checkMultAuthorizationRequestElement checkMultAuthorizationRequestElement)
        {
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkMultAuthorizationRequest inValue = new ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkMultAuthorizationRequest();
            inValue.checkMultAuthorizationRequestElement = checkMultAuthorizationRequestElement;
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_checkMultAuthorizationResponse retVal = ((ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType)(this)).cs4s_checkMultAuthorization(inValue);
            return retVal.checkMultAuthorizationResponseElement;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_getConnectedUserInfoResponse ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType.cs4s_getConnectedUserInfo(ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_getConnectedUserInfoRequest request)
        {
            return base.Channel.cs4s_getConnectedUserInfo(request);
        }
        
        public ALVATRO.Workbench.Hosting.SecAuth4s.getConnectedUserInfoResponseElement cs4s_getConnectedUserInfo(ALVATRO.Workbench.Hosting.SecAuth4s.getConnectedUserInfoRequestElement getConnectedUserInfoRequestElement)
        {
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_getConnectedUserInfoRequest inValue = new ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_getConnectedUserInfoRequest();
            inValue.getConnectedUserInfoRequestElement = getConnectedUserInfoRequestElement;
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_getConnectedUserInfoResponse retVal = ((ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType)(this)).cs4s_getConnectedUserInfo(inValue);
            return retVal.getConnectedUserInfoResponseElement;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_closeSessionResponse ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType.cs4s_closeSession(ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_closeSessionRequest request)
        {
            return base.Channel.cs4s_closeSession(request);
        }
        
        public ALVATRO.Workbench.Hosting.SecAuth4s.closeSessionResponseElement cs4s_closeSession(ALVATRO.Workbench.Hosting.SecAuth4s.closeSessionRequestElement closeSessionRequestElement)
        {
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_closeSessionRequest inValue = new ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_closeSessionRequest();
            inValue.closeSessionRequestElement = closeSessionRequestElement;
            ALVATRO.Workbench.Hosting.SecAuth4s.cs4s_closeSessionResponse retVal = ((ALVATRO.Workbench.Hosting.SecAuth4s.SecAuth4sPortType)(this)).cs4s_closeSession(inValue);
            return retVal.closeSessionResponseElement;
        }
    }
}
