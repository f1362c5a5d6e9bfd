/*
 * One control unit's stored output: a settable name plus read-only generated legacy and automatic
 * configurations; IPlant lists these as ControlUnitManifests.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration;

public interface IControlUnitFileInfo
{
        string Name { get; set; }
        ILegacyConfiguration GeneratedConfiguration { get; }
        IControlUnitConfiguration AutomaticConfiguration { get; }
}
}
