using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel
{
	/// <summary>
	/// Describes an area metamodel with its interface type, mandatory flag, segment count limits
	/// and field dependency map; Duplicate builds an area configuration from it.
	/// </summary>
	public interface IAreaDefinition : IConfigurationItem
	{
		Type Interface { get; }

		bool IsMandatory { get; }

        // Minimum Segment Count
		int MinimumCount { get; }

        // Maximum Segment Count
		int MaximumCount { get; }

		int MaximumSegmentCount { get; }

		/// <summary>
		/// Keys are field associations, each mapped to a list of associations tied to it.
		/// </summary>
		Dictionary<IFieldAssociation, List<IFieldAssociation>> FieldAssociationDependencies { get; set; }

		IAreaConfiguration Duplicate();
	}
}
