/*
 * Declares a group of category configurations inside an area, with its metadata definition, key
 * and read-only category list, and a Reset over the fields of the selected categories.
 */
using System.Collections.Generic;

using ConfigurationMetaModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using ProductModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    public interface ICategoryGroupConfiguration
      : ProductModel.IScopedObject
    {
        #region Properties

        ConfigurationMetaModel.ICategoryGroupMetaModel Definition { get; }

        /// <summary>
        /// Settable back-link, which with ICategoryConfiguration.Group forms an area, group and
        /// category chain.
        /// </summary>
        IAreaConfiguration Area { get; set; }

        string Key { get; }

        IEnumerable<ICategoryConfiguration> Categories { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Reset the configured information on all the configured fields of the currently selected categories.
        /// </summary>
        void Reset();

        #endregion
    }
}
