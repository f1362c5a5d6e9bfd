/*
 * Read-only event data for a configuration change: the change type, the screen to show next, and
 * the affected plant, control unit, legacy configuration and network bus.
 */
using System;

namespace MELSALIO.PSxBuilder.Interface.Plant.Event
{
    public interface IConfigurationImpactEventArgs
    {
        string ScreenToNavigateTo { get; }
        IPlantModel PlantOld { get; }
        IControlUnit ControlUnit { get; }
        Legacy.ILegacyConfiguration LegacyControlUnit { get; }
        Legacy.IConfNetworkBus NetworkBus { get; }
        /// <summary>
        /// Enum resolves to a namespace reached through the enclosing namespaces, which C# searches
        /// before the file-level using System, so it never means System.Enum here. Legacy resolves
        /// the same way, to Plant.Legacy.
        /// </summary>
        Enum.ConfigurationChangeTypeEnum Type { get; }
    }
}
