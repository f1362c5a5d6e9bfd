/*
 * Selection block of the V2 document, grouping digital, analogic, power supply and rack choices;
 * each one maps to a child element named after its property.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class Selection
	{
		/// <remarks/>
		public Digital Digital { get; set; }

		/// <remarks/>
		public Analogic Analogic { get; set; }

		/// <remarks/>
		public PowerSupply PowerSupply { get; set; }

		/// <remarks/>
		public Racks Racks { get; set; }
    }
}
