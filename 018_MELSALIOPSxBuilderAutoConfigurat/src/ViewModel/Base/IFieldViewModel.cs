/*
 * Contract that every field view model implements. It covers reset, the allowed product set, data
 * loading from a field configuration, refresh, visibility and disposal.
 */
using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base
{
    public interface IFieldViewModel
    {
        string Name { get; }

        void Reset();

        void AllowProducts(IEnumerable<IProduct> products);
        void Update();
        bool IsVisible { get; }

        void SetData(IFieldConfigurationModel dataModel);
        void Dispose();
    }
}
