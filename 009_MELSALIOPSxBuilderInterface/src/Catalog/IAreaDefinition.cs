/*
 * Area metadata: its interface type, whether it is mandatory, minimum and maximum counts, a
 * maximum segment count and the dependency lists between field associations.
 */
using System;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface holding area information
    /// </summary>
    public interface IAreaDefinition : IConfigurationItem
    {
        Type Interface { get; }
        bool IsMandatory { get; }

        int MaximumCount { get; }

        int MinimumCount { get; }

        int MaximumSegmentCount { get;}

        Dictionary<IFieldAssociation, List<IFieldAssociation>> FieldAssociationDependencies { get; set; }

        /// <summary>
        /// Duplicate returns an IAreaConfiguration, so a definition yields configurations.
        /// </summary>
        IAreaConfiguration Duplicate();
    }
}
