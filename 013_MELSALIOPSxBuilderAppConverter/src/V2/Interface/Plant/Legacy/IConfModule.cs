/*
 * A legacy module entry with a string Size and a get-only AccessoriesSpecified flag.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfModule : IItemWithConfAccessory
  {
    string Size { get; set; }

    bool AccessoriesSpecified { get; }
  }
}
