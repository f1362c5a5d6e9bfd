using System.ServiceModel;
using System.Xml.Serialization;

namespace ALVATRO.Workbench.Hosting.SecAuth4s
{
    /// <summary>
    /// The body of the SecAuth4s authenticate request.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class authenticateRequestElement
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string loginName;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string password;
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_authenticateRequest
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public authenticateRequestElement authenticateRequestElement;
    }

    /// <summary>
    /// The body of the SecAuth4s authenticate response.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class authenticateResponseElement
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public Cs4sResultType result;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string token;
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_authenticateResponse
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public authenticateResponseElement authenticateResponseElement;
    }

    /// <summary>
    /// The body of the SecAuth4s checkAuthorization request (the program reads and writes none of its fields).
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class checkAuthorizationRequestElement
    {
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_checkAuthorizationRequest
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public checkAuthorizationRequestElement checkAuthorizationRequestElement;
    }

    /// <summary>
    /// The body of the SecAuth4s checkAuthorization response (the program reads and writes none of its fields).
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class checkAuthorizationResponseElement
    {
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_checkAuthorizationResponse
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public checkAuthorizationResponseElement checkAuthorizationResponseElement;
    }

    /// <summary>
    /// The body of the SecAuth4s checkMultAuthorization request (the program reads and writes none of its fields).
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class checkMultAuthorizationRequestElement
    {
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_checkMultAuthorizationRequest
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public checkMultAuthorizationRequestElement checkMultAuthorizationRequestElement;
    }

    /// <summary>
    /// The body of the SecAuth4s checkMultAuthorization response (the program reads and writes none of its fields).
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class checkMultAuthorizationResponseElement
    {
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_checkMultAuthorizationResponse
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public checkMultAuthorizationResponseElement checkMultAuthorizationResponseElement;
    }

    /// <summary>
    /// The body of the SecAuth4s getConnectedUserInfo request.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class getConnectedUserInfoRequestElement
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string token;
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_getConnectedUserInfoRequest
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public getConnectedUserInfoRequestElement getConnectedUserInfoRequestElement;
    }

    /// <summary>
    /// The body of the SecAuth4s getConnectedUserInfo response.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class getConnectedUserInfoResponseElement
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public Cs4sResultType result;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public userInfoType userInfo;
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_getConnectedUserInfoResponse
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public getConnectedUserInfoResponseElement getConnectedUserInfoResponseElement;
    }

    /// <summary>
    /// The body of the SecAuth4s closeSession request.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class closeSessionRequestElement
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string token;
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_closeSessionRequest
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public closeSessionRequestElement closeSessionRequestElement;
    }

    /// <summary>
    /// The body of the SecAuth4s closeSession response.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6")]
    public class closeSessionResponseElement
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public Cs4sResultType result;
    }

    [MessageContract(IsWrapped = false)]
    public class cs4s_closeSessionResponse
    {
        [MessageBodyMember(Namespace = "http://www.zallanex-electric.com/CyberSecurity/SecAuth4s/2017/6", Order = 0)]
        public closeSessionResponseElement closeSessionResponseElement;
    }

    /// <summary>
    /// The connected user: login name and e-mail address.
    /// </summary>
    [XmlType(Namespace = "http://www.zallanex-electric.com/CyberSecurity/Cs4sCommonTypes")]
    public class userInfoType
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public string login;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string email;
    }
}
