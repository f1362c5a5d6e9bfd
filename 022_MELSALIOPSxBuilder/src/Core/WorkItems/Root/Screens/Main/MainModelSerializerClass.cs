/*
 * XML data class whose root element is Root with no namespace; TestField is written as an
 * attribute.
 */
using System.Xml.Serialization;
using MELSALIO.Common.Utilities;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.Main
{
    [XmlRoot(ElementName = "Root", Namespace = "", IsNullable = false)]
    public class MainModelSerializerClass : DataModelBase
    {
        [XmlAttribute]
        public string TestField
        {
            get;
            set;
        }

    }
}
