using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
    /// <summary>
    /// Interface holding a field configuration model for meta-information
    /// </summary>
    public interface IFieldConfigurationModel : IFieldStatus
    {
        /// <summary>
        /// Links this field to its catalog metadata.
        /// </summary>
        IFieldAssociation Association { get; }

        /// <summary>
        /// Fields that this field's queries read; they are listed here so that changes to them
        /// trigger a refresh.
        /// </summary>
        List<IFieldConfigurationModel> UsedFields { get; set; }

        /// <summary>
        /// Used to handle list content and bill of automation branching control.
        /// </summary>
        Dictionary<IProduct, bool> AllowedProducts { get; set; }

        /// <summary>
        /// Gets whether the current user input has a product filter
        /// </summary>
        bool HasProductFilter { get; }

        /// <summary>
        /// Computed upper limit; it is only meaningful once UpperLimitValueIsSet is true.
        /// </summary>
        int UpperValue { get; set; }

        FieldDelegate ChangedDelegate { get; set; }

        /// <summary>
        /// Runs the data query; returns whether it ran.
        /// </summary>
        bool ExecuteDataQuery();


        /// <summary>
        /// Extracts association list
        /// </summary>
        /// <param name="extractAssociationsOnly">if true, then execute query on data query, otherwise executes upper limit and filtered query too</param>
        void Filter(IDictionary<string, object> context = null, bool extractAssociationsOnly = false);

        /// <summary>
        /// Updates visiblity according to the the corresponding visibility query
        /// </summary>
        /// <param name="extractAssociationsOnly">if true, then visible = result, otherwise visible = !result</param>
        bool UpdateVisibility(IDictionary<string, object> context = null, bool extractAssociationsOnly = false);

        /// <summary>
        /// Passing null keeps the current association.
        /// </summary>
        IFieldConfigurationModel Duplicate(IFieldAssociation association = null);

        void ApplyDefaultValue();

        void Reset();

        /// <summary>
        /// Callbacks run when the rule service finishes each query.
        /// </summary>
        void OnDataQueryExecuted(IRuleResult ruleResult);
        void OnFilteredQueryExecuted(IRuleResult ruleResult);
        void OnUpperLimitQueryExecuted(IRuleResult ruleResult);

        /// <summary>
        /// Used to handle bill of automation branching control.
        /// </summary>
        void AllowProducts(IEnumerable<IProduct> products);

        /// <summary>
        /// Used to handle bill of automation branching control.
        /// </summary>
        /// <returns>true if allowed</returns>
        bool IsProductAllowed(IProduct product);

        /// <summary>
        /// Raises ChangedDelegate.
        /// </summary>
        void NotifyValueChanged();
    }
}
