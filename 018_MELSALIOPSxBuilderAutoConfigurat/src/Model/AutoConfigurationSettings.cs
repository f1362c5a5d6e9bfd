/*
 * Root of a settings document whose element is AutoConfigurationSettings with no namespace: a
 * version string, a boolean flag and an AreaSettings element listing per-type area limits.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	/// <summary>
	/// DefaultValue(false) on the flag makes the serializer leave it out when false, and a missing
	/// attribute reads back as false.
	/// </summary>
	[Serializable()]
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "AutoConfigurationSettings", Namespace = "", IsNullable = false)]
	public class AutoConfigurationSettings
	{
		/// <remarks/>
		[XmlAttribute]
		public string Version { get; set; }

		/// <remarks/>
		[XmlAttribute]
		[System.ComponentModel.DefaultValue(false)]
		public bool isUsingUnity { get; set; }

		/// <remarks/>
		[XmlElement("AreaSettings")]
		public AreaSettings AreaSettings { get; set; }
    }
}
