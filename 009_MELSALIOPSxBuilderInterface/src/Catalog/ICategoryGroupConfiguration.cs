/*
 * Category group that holds categories added through AddCategory and offers the same field
 * contract as a category: fields keyed by association, change delegates, visibility, default state
 * and typed get and set.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface to hold category group configuration
    /// </summary>
    public interface ICategoryGroupConfiguration : IConfigurationItem
    {
        IEnumerable<ICategoryConfiguration> Categories { get; }
        IConfigurationItem Definition { get; }
        FieldDelegate FieldAddedDelegate { get; set; }
        FieldDelegate FieldChangedDelegate { get; set; }
        FieldDelegate InternalFieldChangedDelegate { get; }
        IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields { get; }
        /// <summary>
        /// Whether the item is shown (and written to the generation script).
        /// </summary>
        bool IsVisible { get; }

        bool IsDefault { get; }

        void AddCategory(ICategoryConfiguration category);

        /// <summary>
        /// IFieldValue is qualified with AutoConfiguration.Field because that namespace is not
        /// imported here; it resolves through the enclosing MELSALIO.PSxBuilder.Interface
        /// namespace.
        /// </summary>
        AutoConfiguration.Field.IFieldValue<TValue> GetField<TValue>(IFieldAssociation association);
        void SetField<TValue>(IFieldAssociation association, TValue value);
        ICategoryGroupConfiguration Duplicate();
        void RemoveEmptyAssociation();
    }
}
