/*
 * Category definition holding its area names and the interface to instantiate. Duplicate turns it
 * into a runtime configuration by finding an implementation of Interface and constructing it from
 * this definition.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using System;

namespace MELSALIO.PSxBuilder.ProductCatalog.MetaModel
{
    public class CategoryMetaModel : MetaModelObjectBase, ICategoryDefinition
    {
        // ================================================================================================  Properties
        /// <summary>
        /// Gets or sets the Areas.
        /// </summary>
        public String[] Areas { get; set; }

        /// <summary>
        /// The interface implementation to use at runtime.
        /// </summary>
        public Type Interface { get; set; }

        // ================================================================================================  Method
        public ICategoryConfiguration Duplicate()
        {
            Type implType = TypeHelper.FindImplementationOf(Interface);
            try
            {
                // The implementation needs a public constructor that accepts this definition. Any
                // failure, such as a missing or throwing constructor, is rethrown as
                // InvalidOperationException naming the type.
                return (ICategoryConfiguration)Activator.CreateInstance(implType, this);
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(string.Format("Unable to instantiate the implementation of [{0}]", implType.Name), exception);
            }
        }
    }
}
