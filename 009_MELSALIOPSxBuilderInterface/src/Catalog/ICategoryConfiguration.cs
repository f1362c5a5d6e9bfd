/*
 * Category instance that links to its definition, holds its fields keyed by field association and
 * exposes change delegates, visibility, default state and field access by association, name or
 * key.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface for a category
    /// </summary>
    public interface ICategoryConfiguration : ICategoryDefinition
    {
        ICategoryDefinition Definition { get; }
        FieldDelegate FieldAddedDelegate { get; set; }
        FieldDelegate FieldChangedDelegate { get; set; }
        /// <summary>
        /// InternalFieldChangedDelegate has no setter, unlike the two delegates above, so callers
        /// can only read it.
        /// </summary>
        FieldDelegate InternalFieldChangedDelegate { get; }
        /// <summary>
        /// Fields is exposed as IReadOnlyDictionary, so callers add fields through AddField rather
        /// than through the dictionary.
        /// </summary>
        IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields { get; }

        bool IsDefault { get; }
        /// <summary>
        /// Whether the item is shown (and written to the generation script).
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// A field can be fetched by association, which returns a typed IFieldValue, or by name,
        /// which returns the untyped model.
        /// </summary>
        IFieldValue<TValue> GetField<TValue>(IFieldAssociation association);
        IFieldConfigurationModel GetField(string fieldName);
        void SetField<TValue>(IFieldAssociation association, TValue value);
        bool TryGetField(string roleName, out IFieldConfigurationModel foundField);
        TValue GetFieldValue<TValue>(string key);
        TValue GetFieldValueOrDefault<TValue>(string key);
        bool ContainsField(string fieldName);
        void AddField(IFieldConfigurationModel field);
    }
}
