/*
 * Defines the base category: a definition, field models keyed by association, and the same three
 * FieldDelegate hooks that areas and groups declare. Fields can be looked up by association with a
 * typed result, by field name, or by role name through TryGetField. Values are read by key, and
 * GetFieldValueOrDefault is the variant meant for keys that may be missing.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;

/// <summary>
/// The interface for the basic Category view model.
/// </summary>
public interface ICategoryConfiguration : ICategoryDefinition, IConfigurationItem, IDynamicPropertyList
{
    ICategoryDefinition Definition { get; }
    FieldDelegate FieldAddedDelegate { get; set; }

    FieldDelegate FieldChangedDelegate { get; set; }

    FieldDelegate InternalFieldChangedDelegate { get; }

    IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields { get; }

    bool IsDefault { get; }

    IFieldValue<TValue> GetField<TValue>(IFieldAssociation association);

    IFieldConfigurationModel GetField(string fieldName);

    void SetField<TValue>(IFieldAssociation association, TValue value);

    bool TryGetField(string roleName, out IFieldConfigurationModel foundField);

    TValue GetFieldValue<TValue>(string key);

    TValue GetFieldValueOrDefault<TValue>(string key);

    bool ContainsField(string fieldName);

    /// <summary>
    /// AddField is the only member here that adds a field, since Fields itself is read-only.
    /// </summary>
    void AddField(IFieldConfigurationModel field);
}
}
