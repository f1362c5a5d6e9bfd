/*
 * Holds analogic inputs and outputs; each repeated Input or Output element becomes one list item
 * directly, with no wrapper element around the list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class Analogic
	{
		/// <remarks/>
		[XmlElement("Input")]
		public List<Input> Input { get; set; }

		/// <remarks/>
		[XmlElement("Output")]
		public List<Output> Output { get; set; }
    }
}
