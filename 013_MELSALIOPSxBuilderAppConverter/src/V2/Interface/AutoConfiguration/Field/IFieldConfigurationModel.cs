/*
 * Describes a field model that adds to field status its association, the fields it uses, a product
 * allow-list and an upper value. It can be duplicated, reset or set back to its default value.
 * Three On...Executed methods each take an IRuleResult, one for data queries, one for filtered
 * queries and one for upper-limit queries.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

/// <summary>
/// The interface for the field configuration model.
/// </summary>
public interface IFieldConfigurationModel : IFieldStatus
{
    IFieldAssociation Association { get; }

    List<IFieldConfigurationModel> UsedFields { get; set; }

    Dictionary<IProduct, bool> AllowedProducts { get; set; }

    bool HasProductFilter { get; }

    int UpperValue { get; set; }

    Interface.AutoConfiguration.Area.FieldDelegate ChangedDelegate { get; set; }

    bool ExecuteDataQuery();

    /// <summary>
    /// Filter and UpdateVisibility take the same optional arguments: a string-keyed context that
    /// defaults to null and an extractAssociationsOnly flag that defaults to false.
    /// </summary>
    void Filter(IDictionary<string, object> context = null, bool extractAssociationsOnly = false);

    bool UpdateVisibility(IDictionary<string, object> context = null, bool extractAssociationsOnly = false);

    IFieldConfigurationModel Duplicate(IFieldAssociation association = null);

    /// <summary>
    /// Applies the default value.
    /// </summary>
    void ApplyDefaultValue();

    void Reset();

    void OnDataQueryExecuted(IRuleResult ruleResult);

    void OnFilteredQueryExecuted(IRuleResult ruleResult);

    void OnUpperLimitQueryExecuted(IRuleResult ruleResult);

    void AllowProducts(IEnumerable<IProduct> products);

    bool IsProductAllowed(IProduct product);

    void NotifyValueChanged();
}
}
