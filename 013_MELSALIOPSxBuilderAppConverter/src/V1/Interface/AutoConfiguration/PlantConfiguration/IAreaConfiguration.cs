/*
 * Holds one configured area built from an IAreaMetaModel: its id, name, description, digital and
 * analog channel reserves, its control unit, and the category groups and fields it carries.
 * Category groups, categories and fields are looked up by key or by full name.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
  public interface IAreaConfiguration : IScopedObject
  {
    IAreaMetaModel AreaDefinition { get; }

    IControlUnitConfiguration ControlUnit { get; set; }

    int Id { get; set; }

    string Name { get; set; }

    int DigitalChannelReserve { get; set; }

    int AnalogicChannelReserve { get; set; }

    string Description { get; set; }

    IEnumerable<ICategoryGroupConfiguration> CategoryGroups { get; }

    IEnumerable<IAbstractField> Fields { get; }

    ICategoryGroupConfiguration GetCategoryGroup (string categoryGroupKey);

    ICategoryConfiguration GetCategory (string categoryKey);

    IEnumerable<ICategoryConfiguration> GetCategories ();

    bool HasCategory (string categoryKey);

    /// <summary>
    /// Reports success through the bool, so callers should read foundField only when it returns
    /// true.
    /// </summary>
    bool TryFindField (string fullFieldName, out IAbstractField foundField );

    void Reset ();
  }
}
