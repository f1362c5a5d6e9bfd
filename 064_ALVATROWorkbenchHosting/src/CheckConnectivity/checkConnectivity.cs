namespace ALVATRO.Workbench.Hosting.CheckConnectivity
{
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>
    /// The request of the connectivity check: an empty wrapper element.
    /// </summary>
    [MessageContract(WrapperName = "checkConnectivity", WrapperNamespace = "http://swlicensing.zallanex.com/service/checkconnectivityservice", IsWrapped = true)]
    public class checkConnectivity
    {
    }

    /// <summary>
    /// The answer of the connectivity check: its "return" element.
    /// </summary>
    [MessageContract(WrapperName = "checkConnectivityResponse", WrapperNamespace = "http://swlicensing.zallanex.com/service/checkconnectivityservice", IsWrapped = true)]
    public class checkConnectivityResponse
    {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public genericResponseBean @return;
    }

    /// <summary>
    /// A service answer with its status code; 0 means success.
    /// </summary>
    [XmlType(Namespace = "http://swlicensing.zallanex.com/service/licenseloaderservice")]
    public class genericResponseBean : genericBean
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public int statusCode;
    }
}
