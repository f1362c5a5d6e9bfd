using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    /// <summary>
    /// Named plant area holding item groups and items.
    /// </summary>
    public interface IArea : IItemGroup
    {
        int Id { get; set; }
    }
}
