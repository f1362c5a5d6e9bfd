/*
 * Root of an AutoConfiguration document in its V2 layout: hash and version attributes, plus
 * selection, CPU and IO definition elements, exposed as an IDataModel.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "AutoConfiguration", Namespace = "", IsNullable = false)]
	public class AutoConfigurationV2 : IDataModel
	{
		/// <summary>
		/// With no Xml attribute, this property and the next two still serialize as child elements
		/// named after the properties.
		/// </summary>
		public string CurrentStep { get; set; }

		public int MaxRemoteArea { get; set; }

		public int SizerVersion { get; set; }

		/// <remarks/>
		[XmlAttribute]
		public string FileHash { get; set; }

		/// <remarks/>
		[XmlAttribute]
		public string Version { get; set; }

		[XmlElement("Selection")]
		public Selection Selection { get; set; }

		/// <remarks/>
		[XmlElement("CPU")]
		public CPU CPU { get; set; }

		/// <remarks/>
		[XmlElement("IODefinition")]
		public IODefinition IODefinition { get; set; }
	}
}
