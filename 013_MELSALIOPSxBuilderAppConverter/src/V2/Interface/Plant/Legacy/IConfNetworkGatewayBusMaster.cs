/*
 * A bus master that adds a BusName; its DisplayAreaName hides the one it inherits.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy
{
  public interface IConfNetworkGatewayBusMaster : IConfNetworkBusMaster
  {
    string DisplayAreaName { get; }
    string BusName { get; set; }
  }
}
