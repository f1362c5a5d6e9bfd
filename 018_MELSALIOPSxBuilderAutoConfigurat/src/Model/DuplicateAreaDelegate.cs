/*
 * Signature for a callback that takes an area configuration and returns its duplicate.
 */
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model
{
    public delegate IAreaConfiguration DuplicateAreaDelegate(IAreaConfiguration area);
}
