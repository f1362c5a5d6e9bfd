using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;

namespace ALVATRO.Workbench.Hosting.CheckConnectivity
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://swlicensing.zallanex.com/service/checkconnectivityservice", ConfigurationName = "CheckConnectivity.CheckConnectivityService")]
    internal interface CheckConnectivityService
    {
        [OperationContract(Action = "", ReplyAction = "*")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(genericBean))]
        [return: MessageParameter(Name = "return")]
        checkConnectivityResponse checkConnectivity(checkConnectivity request);
    }
}
