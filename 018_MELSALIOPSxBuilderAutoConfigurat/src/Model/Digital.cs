/*
 * Digital selection with AC, DC and time-stamp entries, a list of inputs and one output. The three
 * entries without Xml attributes serialize as elements named after their properties, and Output is
 * a single object here, while Analogic keeps a list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class Digital
	{
		/// <remarks/>
		public AlternativeCurrent AlternativeCurrent { get; set; }

		/// <remarks/>
		public DirectCurrent DirectCurrent { get; set; }

		/// <remarks/>
		public DigitalList TimeStamp { get; set; }

		/// <remarks/>
		[XmlElement("Input")]
		public List<Input> Input { get; set; }

		/// <remarks/>
		[XmlElement("Output")]
		public Output Output { get; set; }
    }
}
