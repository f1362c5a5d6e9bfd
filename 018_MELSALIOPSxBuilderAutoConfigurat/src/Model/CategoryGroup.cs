/*
 * A named group of categories inside an Area; each Category child element becomes one list item,
 * and the group itself carries only a Name attribute.
 */
using System;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
	[Serializable]
	[XmlType(AnonymousType = true)]

	public class CategoryGroup
	{
	    /// <remarks/>
		[XmlAttribute]
		public string Name { get; set; }

		/// <remarks/>
		[XmlElement("Category")]
		public System.Collections.Generic.List<Category> Category { get; set; }
	}
}
