/*
 * Carries one category configuration as event data; the constructor stores it and Category exposes
 * it, settable only inside the class.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog
{
   public class CategoryEventArgs:ICategoryEventArgs
    {
       public CategoryEventArgs(ICategoryConfiguration category)
       {
           this.Category = category;
       }

       public ICategoryConfiguration Category { get; private set; }
    }
}
