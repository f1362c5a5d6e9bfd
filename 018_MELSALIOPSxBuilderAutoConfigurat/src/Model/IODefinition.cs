/*
 * IO definition of the V2 document; its repeated Rack children fill the Rack list in document
 * order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class IODefinition
	{
		/// <remarks/>
		[XmlElement("Rack")]
		public List<Rack> Rack { get; set; }
    }
}
