/*
 * Read-only payload for a configuration change: Type names the change kind, alongside the plant
 * model, control unit, legacy configuration, network bus and target screen name.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Event
{
    public interface IConfigurationImpactEventArgs
    {
        string ScreenToNavigateTo { get; }
        IPlantModel Plant { get; }
        IControlUnit ControlUnit { get; }
        ILegacyConfiguration LegacyControlUnit { get; }
        IConfNetworkBus NetworkBus { get; }
        ConfigurationChangeTypeEnum Type { get; }
    }
}
