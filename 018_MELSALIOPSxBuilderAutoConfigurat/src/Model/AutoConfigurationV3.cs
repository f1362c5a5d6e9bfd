/*
 * Root of the V3 AutoConfiguration document, using the same root element name as
 * AutoConfigurationV2; it keeps hash, version and CPU, drops selection and IO definition, and adds
 * an area definition.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "AutoConfiguration", Namespace = "", IsNullable = false)]

	public class AutoConfigurationV3 : IDataModel
	{
		/// <remarks/>
		[XmlAttribute]
		public string FileHash { get; set; }

		/// <remarks/>
		[XmlAttribute]
		public string Version { get; set; }

		/// <remarks/>
		[XmlElement("CPU")]
		public CPU CPU { get; set; }

		/// <remarks/>
		[XmlElement("AreaDefinition")]
		public AreaDefinition AreaDefinition { get; set; }
	}
}
