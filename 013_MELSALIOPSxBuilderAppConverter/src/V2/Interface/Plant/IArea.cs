/*
 * A named plant item with dynamic properties that also implements IUniqueElement.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
    public interface IArea : IDynamicPropertyList, IItem, IUniqueElement
    {
        string Name { get; set; }
    }
}
