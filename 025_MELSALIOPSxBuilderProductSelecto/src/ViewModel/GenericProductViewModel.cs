/*
 * Specialises the product view model for one named product type, keeping the name given at
 * construction and exposing it both as Name and as the tab name.
 */
#region << Using >>

using System;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using System.Windows;
using MELSALIO.Common.ProductCatalog.Catalog;

#endregion

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// A viewmodel for our product data
    /// </summary>
    public class GenericProductViewModel : ProductViewModel<IDynamicPropertyList>, INavigationTab
    {
        #region << Private Attribute >>
        private readonly String _productName;
        #endregion << Private Attribute >>

        #region << Method >>
        #region << Constructor >>

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="productSelectionChangedDelegate"></param>
        /// <param name="getSelectedItemPackageDelegate"></param>
        public GenericProductViewModel(String productName, ProductSelectionChangedDelegate productSelectionChangedDelegate, GetSelectedItemPackageDelegate getSelectedItemPackageDelegate)
            : base( productSelectionChangedDelegate, getSelectedItemPackageDelegate)
        {
            // The name is fixed for the object's lifetime; the base constructor runs first and
            // builds the summary, selection and product-list view models.
            _productName = productName;
        }

        #endregion << Constructor >>

        #region << Getter - Setter >>


        
        /// <summary>
        /// Name getter
        /// </summary>
        public String Name
        {
            get
            {
                return _productName;
            }
        }

        /// <summary>
        /// Productname getter
        /// </summary>
        public override string TabName
        {
            get
            {
                // Overrides only the getter, so reads always return the constructor's name and
                // assignments through the inherited setter are not seen here. ProductViewModel
                // passes TabName to the catalog filter, so this name scopes the product query.
                return _productName;
            }
        }
        #endregion << Getter - Setter >>

        #endregion << method >>
    }
}
