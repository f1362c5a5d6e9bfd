/*
 * One area setting with a type string and an integer MaxNumber attribute; a MaxNumber that is not
 * an integer makes XML deserialization fail.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class AreaSetting
	{
		/// <remarks/>
		[XmlAttribute]
		public string Type { get; set; }
		
		/// <remarks/>
		[XmlAttribute]
		public int MaxNumber { get; set; }
    }
}
