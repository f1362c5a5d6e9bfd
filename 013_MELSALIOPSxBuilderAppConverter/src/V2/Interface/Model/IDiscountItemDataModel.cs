/*
 * One discount entry; Value is a settable string while DiscountRate is a read-only double.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
  public interface IDiscountItemDataModel
  {
    string Code { get; set; }
    string GroupName { get; set; }
    string Value { get; set; }
    double DiscountRate { get; }
  }
}
