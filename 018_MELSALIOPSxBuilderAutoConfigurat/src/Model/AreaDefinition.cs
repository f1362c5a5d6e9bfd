/*
 * Wraps the repeated Area elements of an area definition; AutoConfigurationV3 holds one of these
 * as its AreaDefinition element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable]
	[XmlType(AnonymousType = true)]
	public class AreaDefinition
	{
		/// <remarks/>
		[XmlElement("Area")]
		public List<Area> Area { get; set; }
	}
}
