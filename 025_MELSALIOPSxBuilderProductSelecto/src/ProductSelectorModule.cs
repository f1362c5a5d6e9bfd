using ALVATRO.ToolPattern.Modularity;

namespace MELSALIO.PSxBuilder.ProductSelector.Core
{
    /// <summary>
    /// Implements the functionality to load this module into the core application: the product selector, run
    /// by the Selection Tool (032).
    /// </summary>
    public class ProductSelectorModule : Module
    {
        /// <summary>
        /// Initializes a new instance of the ProductSelectorModule class.
        /// </summary>
        /// <param name="context">The module context.</param>
        public ProductSelectorModule(ModuleContext context) : base(context)
        {
        }
    }
}
