/*
 * A module reference with an integer value and attached accessories; Field and Segment both list
 * modules, and a Value of zero is left out when written because it matches the DefaultValue.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable]
	[XmlType(AnonymousType = true)]

	public class Module
	{
		/// <remarks/>
		[XmlAttribute]
		public string Ref { get; set; }

		/// <remarks/>
		[XmlAttribute]
		[System.ComponentModel.DefaultValue(0)]
		public int Value { get; set; }

		/// <remarks/>
		[XmlElement("Accessory")]
		public System.Collections.Generic.List<Accessory> Accessory { get; set; }
	}
}
