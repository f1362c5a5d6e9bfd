using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Callback with an area as its argument.
    /// </summary>
    public delegate void AreaDelegate(IAreaConfiguration area);

    public delegate void FieldDelegate(IFieldConfigurationModel field);

    /// <summary>
    /// Interface for an area configuration
    /// </summary>
    public interface IAreaConfiguration : IAreaDefinition
    {
        /// <summary>
        /// Raised when a field is added to this area.
        /// </summary>
        FieldDelegate FieldAddedDelegate { get; set; }
        FieldDelegate FieldChangedDelegate { get; set; }
        /// <summary>
        /// Raised for changes made inside the area; it has no setter, so callers cannot replace it.
        /// </summary>
        FieldDelegate InternalFieldChangedDelegate { get; }
        /// <summary>
        /// Whether the item is shown (and written to the generation script).
        /// </summary>
        bool IsVisible { get; }
        /// <summary>
        /// When false, field changes are not passed up to the control unit.
        /// </summary>
        bool PropagateFieldChanges { get; set; }
        string AreaName { get; set; }
        /// <summary>
        /// Name shown when the area is erroneous.
        /// </summary>
        string ErroneousName { get; }
        IEnumerable<ICategoryGroupConfiguration> CategoryGroups { get; }
        /// <summary>
        /// Keyed by association, so two fields with the same association collide.
        /// </summary>
        IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields { get; }
        /// <summary>
        /// Maps each field to the fields whose queries depend on it and must be refreshed when it
        /// changes.
        /// </summary>
        IDictionary<IFieldConfigurationModel, List<IFieldConfigurationModel>> FieldDependencies { get; set; }

        /// <summary>
        /// Gets or sets the area identifier
        /// </summary>
        int Id { get; set; }

        bool UseRuggedizedHardware { get; set; }
        /// <summary>
        /// Number of spare digital channels kept free.
        /// </summary>
        int DigitalChannelReserve { get; set; }
        int AnalogicChannelReserve { get; set; }
        string AreaDescription { get; set; }
        IEnumerable<ICategoryConfiguration> Categories { get; }
        IFieldValue<TValue> GetField<TValue>(IFieldAssociation association);
        /// <summary>
        /// Drops associations that have no field.
        /// </summary>
        void RemoveEmptyAssociation();
        void SetField<TValue>(IFieldAssociation association, TValue value);
        void AddCategoryGroup(ICategoryGroupConfiguration group);
        ICategoryGroupConfiguration GetCategoryGroup(string categoryGroupKey);

        ICategoryConfiguration GetCategory(string categoryKey);

        /// <summary>
        /// Indicates whether the specified category exists
        /// </summary>
        /// <param name="categoryKey">The category key (unique identifier)</param>
        /// <returns>True in case the category exist in the current area; false otherwise</returns>
        bool HasCategory(string categoryKey);

        /// <summary>
        /// Looks up a field by its fully qualified name; returns false and a null field when it is
        /// not found.
        /// </summary>
        bool TryFindField(string fullFieldName, out IFieldConfigurationModel foundField);

        void UpdateVisibility();

        /// <summary>
        /// The control unit that owns this area.
        /// </summary>
        IControlUnitConfiguration ControlUnit { get; set; }
    }
}
