/*
 * Carries one area configuration as event data; the constructor stores it and Area exposes it,
 * settable only inside the class.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.ProductCatalog
{
   public class AreaConfigurationEventArgs:IAreaConfigurationEventArgs
    {
       public AreaConfigurationEventArgs(IAreaConfiguration area)
       {
           Area = area;
       }

       public IAreaConfiguration Area { get; private set; }
    }
}
