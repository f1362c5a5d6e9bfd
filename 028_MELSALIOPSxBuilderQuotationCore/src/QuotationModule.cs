/*
 * Declares the quotation module, which only passes its module context on to the base Module
 * constructor.
 */
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Quotation.Core
{
    public class QuotationModule : Module
    {
        public QuotationModule(ModuleContext context)
            : base(context)
        {
        }
    }

}
