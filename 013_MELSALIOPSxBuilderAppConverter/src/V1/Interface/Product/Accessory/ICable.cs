/*
 * An accessory with an added settable float Length.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Accessory
{
    public interface ICable : IAccessory
    {
        float Length { get; set; }
    }
}
