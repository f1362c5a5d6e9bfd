/*
 * CPU element carrying only a Reference attribute; both AutoConfigurationV2 and
 * AutoConfigurationV3 hold one.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]

	public class CPU
	{
		/// <remarks/>
		[XmlAttribute]
		public string Reference { get; set; }
    }
}
