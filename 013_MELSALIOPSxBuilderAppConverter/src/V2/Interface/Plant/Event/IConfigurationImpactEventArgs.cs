/*
 * Carries a configuration impact as read-only data. It gives the kind of change, the name of a
 * screen to navigate to, and the old plant model, control unit, legacy configuration and network
 * bus involved.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Event
{
  public interface IConfigurationImpactEventArgs
  {
    string ScreenToNavigateTo { get; }

    IPlantModel PlantOld { get; }

    IControlUnit ControlUnit { get; }

    ILegacyConfiguration LegacyControlUnit { get; }

    IConfNetworkBus NetworkBus { get; }

    ConfigurationChangeTypeEnum Type { get; }
  }
}
