using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using System;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.ProductCatalog.MetaModel
{
    /// <summary>
    /// This class represents an area meta model.
    /// </summary>
    public class AreaMetaModel : MetaModelObjectBase, IAreaDefinition
    {
        public AreaMetaModel()
        {
            // Starts empty so callers can add shared associations without a null check.
            // FieldAssociationDependencies has no such default and stays null until set.
            SharedFieldAssociations = new List<IFieldAssociation>();
        }

        /// <summary>
        /// Gets or sets the AreaName.
        /// </summary>
        public String AreaName { get; set; }

        /// <summary>
        /// Gets or sets the Interface.
        /// </summary>
        public Type Interface { get; set; }

        /// <summary>
        /// True if the area is mandatory, false if optional.
        /// </summary>
        public Boolean IsMandatory { get; set; }

        /// <summary>
        /// The maximum count of an area of this item.
        /// </summary>
        public Int32 MaximumCount { get; set; }

        /// <summary>
        /// The minimum count of an area of this item.
        /// </summary>
        public Int32 MinimumCount { get; set; }

        /// <summary>
        /// The maximum segment count of an area of this item.
        /// </summary>
        public Int32 MaximumSegmentCount { get; set; }

        public Dictionary<IFieldAssociation, List<IFieldAssociation>> FieldAssociationDependencies { get; set; }

        public List<IFieldAssociation> SharedFieldAssociations { get; set; }

        // ================================================================================================  Method
        public IAreaConfiguration Duplicate()
        {
            // Interface must be set before this call. The class found is built with this
            // meta-model as its only constructor argument.
            Type implType = TypeHelper.FindImplementationOf(Interface);
            try
            {
                // Each call creates a new configuration object, so every area instance is
                // separate.
                return (IAreaConfiguration)Activator.CreateInstance(implType, this);
            }
            catch (Exception exception)
            {
                // Constructor failures are rethrown with the class name, keeping the original as
                // the inner exception.
                throw new InvalidOperationException(string.Format("Unable to instantiate [{0}]", implType.Name), exception);
            }
        }
    }
}
