/*
 * Groups categories under a definition and repeats the area's field surface: fields keyed by
 * association, typed GetField and SetField, the three FieldDelegate hooks, and
 * RemoveEmptyAssociation. Categories are added one at a time through AddCategory.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.CategoryGroup
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

public interface ICategoryGroupConfiguration : IConfigurationItem, IDynamicPropertyList
{
    IEnumerable<ICategoryConfiguration> Categories { get; }

    /// <summary>
    /// Typed as IConfigurationItem, unlike ICategoryConfiguration.Definition, which is an
    /// ICategoryDefinition.
    /// </summary>
    IConfigurationItem Definition { get; }

    FieldDelegate FieldAddedDelegate { get; set; }

    FieldDelegate FieldChangedDelegate { get; set; }

    FieldDelegate InternalFieldChangedDelegate { get; }

    IReadOnlyDictionary<IFieldAssociation, IFieldConfigurationModel> Fields { get; }

    bool IsDefault { get; }

    void AddCategory(ICategoryConfiguration category);

    IFieldValue<TValue> GetField<TValue>(IFieldAssociation association);

    void SetField<TValue>(IFieldAssociation association, TValue value);

    /// <summary>
    /// Returns the group interface itself, so callers need no cast on the result.
    /// </summary>
    ICategoryGroupConfiguration Duplicate();

    void RemoveEmptyAssociation();
}
}
