/*
 * Binds the shared generation rules and context keys to an ICategoryConfiguration scope, adding no
 * rules or state.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class CategoryController : GenerationControllerBase<ICategoryConfiguration>
    {
    }
}
