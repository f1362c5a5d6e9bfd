/*
 * Pairs a profile name with an integer quantity.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfPackage
  {
    string ProfileName { get; set; }
    int Quantity { get; set; }
  }
}
