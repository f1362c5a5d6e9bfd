/*
 * XML-serializable accessory entry with two string attributes, a type and a reference; Module
 * keeps a list of these.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Accessory
    {
        /// <remarks/>
        [XmlAttribute]
        public string Type { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string Ref { get; set; }
    }
}
