/*
 * Gives a legacy item a settable area name.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface ILocalizedItem
  {
    string AreaName { get; set; }
  }
}
