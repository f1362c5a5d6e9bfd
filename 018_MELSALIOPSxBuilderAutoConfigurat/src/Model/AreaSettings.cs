/*
 * Collects AreaSetting entries from repeated child elements named Area, not AreaSetting, under the
 * AreaSettings element of AutoConfigurationSettings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable()]
	[XmlType(AnonymousType = true)]
	public class AreaSettings
	{
		/// <remarks/>
		[XmlElement("Area")]
		public List<AreaSetting> Area { get; set; }
    }
}
