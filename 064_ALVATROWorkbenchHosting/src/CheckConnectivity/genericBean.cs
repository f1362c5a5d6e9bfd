namespace ALVATRO.Workbench.Hosting.CheckConnectivity {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://swlicensing.zallanex.com/service/licenseloaderservice")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(genericResponseBean))]
    public abstract class genericBean {
    }
}
