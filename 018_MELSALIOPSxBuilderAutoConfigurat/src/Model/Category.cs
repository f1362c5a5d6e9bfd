/*
 * A named category read from XML, with an optional Unit attribute and its repeated Field children;
 * CategoryGroup keeps lists of these.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Category
    {
        /// <remarks/>
        [XmlAttribute]
        public string Name { get; set; }

	    [XmlElement("Field")]
        public System.Collections.Generic.List<Field> Field { get; set; }

	    [XmlAttribute]
	    public string Unit { get; set; }
    }
}
