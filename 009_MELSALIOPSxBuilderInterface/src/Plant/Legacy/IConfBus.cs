namespace MELSALIO.PSxBuilder.Interface.Plant.Legacy
{
    /// <summary>
    /// Legacy bus of the configuration file: a bus master with its drops and its islands.
    /// </summary>
    public interface IConfBus : IConfBusMxx, IConfBusSTB
    {
    }
}
