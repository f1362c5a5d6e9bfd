/*
 * Gives drops, racks and module containers a settable module pool.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IModulePoolContainer
    {
        IModulePool AssociatedModulePool { get; set; }
    }
}
