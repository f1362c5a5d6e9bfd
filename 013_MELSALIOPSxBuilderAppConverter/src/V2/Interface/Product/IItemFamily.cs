/*
 * Gives an entry a settable family name.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IItemFamily
  {
    string Family { get; set; }
  }
}
