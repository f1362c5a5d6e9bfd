/*
 * Extra product fields: a label, a power consumption and a ruggedized reference.
 */
namespace MELSALIO.Common.Interface.Product
{
    public interface IRubbishProduct
    {
        string Label { get; set; }
        int PowerConsumption { get; set; }
        string RuggedizedReference { get; set; }
    }
}
