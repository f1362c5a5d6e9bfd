/*
 * Describes one configured area: its name, id, description, hardware and channel-reserve settings,
 * its category groups and categories, and a lookup of field models keyed by field association.
 * Fields are read and written through typed GetField and SetField calls. Three FieldDelegate hooks
 * cover added, changed and internally changed fields, and PropagateFieldChanges is a settable flag
 * beside them. FieldDependencies maps a field model to a list of other field models, and
 * ControlUnit links the area to an IControlUnitConfiguration.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface IAreaConfiguration
    : IAreaDefinition,
    IConfigurationItem,
    IDynamicPropertyList
{
    FieldDelegate FieldAddedDelegate { get; set; }

    FieldDelegate FieldChangedDelegate { get; set;}

    /// <summary>
    /// Unlike the other two hooks this one has no setter, so callers cannot assign it through this
    /// interface.
    /// </summary>
    FieldDelegate InternalFieldChangedDelegate { get; }

    bool PropagateFieldChanges { get; set; }

    string AreaName { get; set; }

    string ErroneousName { get; }

    IEnumerable<ICategoryGroupConfiguration> CategoryGroups { get; }

    /// <summary>
    /// Read-only to callers; this interface has no member that adds a field directly.
    /// </summary>
    IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields { get; }

    IDictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> FieldDependencies { get; set; }

    int Id { get; set; }

    bool UseRuggedizedHardware { get; set; }

    int DigitalChannelReserve { get; set; }

    int AnalogicChannelReserve { get; set; }

    /// <summary>
    /// Gets or sets the area description
    /// </summary>
    string AreaDescription { get; set; }
    
    IEnumerable<ICategoryConfiguration> Categories { get; }

    IFieldValue<TValue> GetField<TValue>(IFieldAssociation association);

    void RemoveEmptyAssociation();

    void SetField<TValue>(IFieldAssociation association, TValue value);

    void AddCategoryGroup(ICategoryGroupConfiguration group);

    ICategoryGroupConfiguration GetCategoryGroup(string categoryGroupKey);

    ICategoryConfiguration GetCategory(string categoryKey);

    bool HasCategory(string categoryKey);

    /// <summary>
    /// Follows the Try pattern: the bool reports whether a match was found and foundField carries
    /// it.
    /// </summary>
    bool TryFindField(string fullFieldName, out IFieldConfigurationModel foundField);

    void UpdateVisibility();

    IControlUnitConfiguration ControlUnit { get; set; }
}
}
