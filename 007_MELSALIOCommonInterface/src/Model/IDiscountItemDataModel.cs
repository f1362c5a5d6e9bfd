/*
 * One discount entry with code, group and value as text, plus a read-only rate.
 */
namespace MELSALIO.Common.Interface.Model
{
    public interface IDiscountItemDataModel
    {
        string Code { get; set; }
        string GroupName { get; set; }
        string Value { get; set; }

        double DiscountRate { get; }
    }
}
