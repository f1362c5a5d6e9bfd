using System.Collections.Generic;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Catalog
{
	/// <summary>
	/// Informations to associate a meta-model to a field
	/// </summary>
	public interface IFieldAssociation : IDynamicPropertyList
	{
	    /// <summary>
		/// Gets the area where this field is placed
		/// </summary>
		string Area { get; }

        /// <summary>
        /// Gets the category group where this field is placed
        /// </summary>
        string CategoryGroup { get; }

        /// <summary>
		/// Gets the category where this field is placed
		/// </summary>
		string Category { get; }

		/// <summary>
		/// Gets the role of the meta-model in the category
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Gets the meta-model associated to this meta-field
		/// </summary>
		IFieldDefinition MetaModel { get; }

		/// <summary>
		/// Gets the value that must be used if the filled value is invalid
		/// </summary>
		string FallbackValue { get; }

		/// <summary>
		/// Gets a value indicating whether the current field should be visible in selector level
		/// </summary>
		bool VisibleInSelector { get; }

		/// <summary>
		/// Gets a value indicating whether the current field should be visible in editor level
		/// </summary>
		bool VisibleInEditor { get; }

		/// <summary>
		/// Rule query that fills the list of values.
		/// </summary>
		string DataQuery { get; }
		string TriggeredQuery { get; }
		/// <summary>
		/// Rule query that computes UpperValue.
		/// </summary>
		string UpperLimitQuery { get; }
		string UpperLimitTooltip { get; }
		/// <summary>
		/// When the result is true the field is visible.
		/// </summary>
		string VisibilityConditionQuery { get; }

		/// <summary>
		/// Gets the list of field associations that are required to execute the current data query (use by Rule service)
		/// </summary>
		List<IFieldAssociation> UsedFieldAssociations { get; set; }

		/// <summary>
		/// Gets or sets the result of the data query, provided by the Rule service
		/// </summary>
		IRuleResult DataQueryResult { get; set; }

	    /// <summary>
	    /// When true, the field belongs to the control unit rather than to a single area.
	    /// </summary>
	    bool IsShared { get; }
	}
}
