/*
 * A numbered segment with a module type, its modules and nested fields. Field also holds Segment
 * lists, so fields and segments can nest in the XML to any depth. Num zero is left out when
 * written.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Segment
    {
        /// <remarks/>
        [System.ComponentModel.DefaultValue(0)]
        [XmlAttribute]
        public int Num { get; set; }

        /// <remarks/>
        [XmlAttribute]
        public string ModuleType { get; set; }
		
		/// <remarks/>
		[XmlElement("Module")]
        public System.Collections.Generic.List<Module> Modules { get; set; }

        /// <remarks/>
        [XmlElement("Field")]
        public System.Collections.Generic.List<Field> Field { get; set; }
    }
}
