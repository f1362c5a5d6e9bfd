/*
 * An area read from XML: a Type attribute plus any number of CategoryGroup child elements, which
 * fill the CategoryGroup list in document order.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Area
    {
        /// <remarks/>
        [XmlAttribute]
        public string Type { get; set; }

        /// <remarks/>
        [XmlElement("CategoryGroup")]
        public System.Collections.Generic.List<CategoryGroup> CategoryGroup { get; set; }
    }
}
