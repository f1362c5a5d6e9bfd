/*
 * An accessory with a float Length; no unit is fixed here.
 */
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Product.Accessory
{
    public interface ICable : IAccessory
    {
        float Length { get; set; }
    }
}
