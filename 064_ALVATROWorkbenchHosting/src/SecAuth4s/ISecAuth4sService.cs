using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;

namespace ALVATRO.Workbench.Hosting.SecAuth4s
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.7.2053.0")]
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/Cs4sCommonTypes")]
    public enum Cs4sResultType
    {
        CS4S_OK,

        CS4S_MODULE_NOT_STARTED,

        CS4S_INVALID_CREDENTIAL,

        CS4S_INVALID_TOKEN,

        CS4S_SESSION_CLOSED_BY_SERVER,

        CS4S_FORBIDEN_OPERATION,

        CS4S_UNKNOWN_OBJECT,

        CS4S_ACTION_REFUSED,

        CS4S_INVALID_PARAM,

        CS4S_DB_CONSTRAINT,

        CS4S_ERR_CERTSTORE,

        CS4S_ERR_INVALID_PIN,

        CS4S_INTERNAL_ERROR,
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", ConfigurationName = "SecAuth4s.SecAuth4sPortType")]
    internal interface SecAuth4sPortType
    {
        [OperationContract(Action = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_authenticateRequest", ReplyAction = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_authenticateResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        
        cs4s_authenticateResponse cs4s_authenticate(cs4s_authenticateRequest request);
        
        [OperationContract(Action = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_checkAuthorizationRequest", ReplyAction = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_checkAuthorizationResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        
        cs4s_checkAuthorizationResponse cs4s_checkAuthorization(cs4s_checkAuthorizationRequest request);
        
        [OperationContract(Action = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_checkMultAuthorizationRequest", ReplyAction = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_checkMultAuthorizationResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        
        cs4s_checkMultAuthorizationResponse cs4s_checkMultAuthorization(cs4s_checkMultAuthorizationRequest request);
        
        [OperationContract(Action = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_getConnectedUserInfoRequest", ReplyAction = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_getConnectedUserInfoResponse")]
        [XmlSerializerFormat(SupportFaults = true)]

        cs4s_getConnectedUserInfoResponse cs4s_getConnectedUserInfo(cs4s_getConnectedUserInfoRequest request);

        [OperationContract(Action = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_closeSessionRequest", ReplyAction = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6/SecAuth4sPortType/cs4s_closeSessionResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        
        cs4s_closeSessionResponse cs4s_closeSession(cs4s_closeSessionRequest request);
    }
}
