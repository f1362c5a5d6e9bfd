/*
 * Describes a local area by its CPU module and its drops. A new area has no CPU and one drop,
 * which itself starts with one rack package.
 */
using System;
using MELSALIO.PSxBuilder.Interface.Plant;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    [Serializable]
    public class LocalAreaDataModel : AreaDataModelBase, ILocalArea
    {
        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public LocalAreaDataModel()
        {
            DropList = new List<IDrop>{ new Drop()};
        }

        #endregion

        #region Properties

        public IMXXModule Cpu { get; set; }

        public List<IDrop> DropList { get; set; }

        #endregion
    }
}
