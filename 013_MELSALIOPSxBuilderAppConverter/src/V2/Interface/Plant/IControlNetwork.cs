/*
 * A plant item that carries a settable profile.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
    public interface IControlNetwork : IItem
    {
        IProfile Profile { get; set; }
    }
}
