/*
 * Holds a control unit's whole configuration: its CPU module and reference, a profile, its areas,
 * and fields shared across them. AddArea reports success as a bool and by default also updates
 * field dependencies. CanAddArea and CanRemoveArea take an area definition and answer whether that
 * kind of area can be added or removed. IsDirty, IsErroneous and RequiresGeneration are settable
 * flags on the whole unit.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;

public interface IControlUnitConfiguration : IDataModel, IDynamicPropertyList
{
    AreaDelegate UpdateDelegate { get; set; }

    FieldDelegate FieldChangedDelegate { get; set; }

    IProfile ConfigurationProfile { get; set; }

    bool CanAddArea(IAreaDefinition areaMetaModel);

    bool CanRemoveArea(IAreaDefinition areaMetaModel);

    IMXXModule CPU { get; set; }

    string CPUReference { get; set; }

    bool AddArea(IAreaConfiguration area, bool updateFieldDependencies = true);

    void RemoveArea(IAreaConfiguration area);

    void AddSharedField(IFieldConfigurationModel fieldModel);

    IEnumerable<IAreaConfiguration> Areas { get; }

    IEnumerable<IFieldConfigurationModel> SharedFields { get; }

    /// <summary>
    /// GetLocalArea returns one area, while GetRemoteAreas returns a sequence.
    /// </summary>
    IAreaConfiguration GetLocalArea();
    
    IEnumerable<IAreaConfiguration> GetRemoteAreas();

    bool IsDirty { get; set; }

    bool IsErroneous { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the configuration needs to be regenerated or not.
    /// </summary>
    bool RequiresGeneration { get; set; }
}
}
