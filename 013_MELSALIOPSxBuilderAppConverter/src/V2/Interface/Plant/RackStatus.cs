/*
 * Rack fill states; Empty is set to 0 and the rest follow as 1, 2 and 3.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public enum RackStatus
  {
    Empty = 0,
    Filled,
    TooManyModules,
    NotCompletelyFilled
  }
}
