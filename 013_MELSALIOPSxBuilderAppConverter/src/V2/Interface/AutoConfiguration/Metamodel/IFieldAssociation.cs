using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel
{
    /*************************************************/
	/// <summary>
	/// Defines the FieldAssociation interface, which is the interface defining the association between a Field and its parent.
	/// </summary>
	public interface IFieldAssociation : IDynamicPropertyList
	{
		#region Properties

		/// <summary>
		/// Gets the name of the area the associated field is attached to
		/// </summary>
		string Area { get; }

		/// <summary>
		/// Gets the name of the categorygroup the associated field is attached to
		/// </summary>
		string CategoryGroup { get; }

		/// <summary>
		/// Gets the name of the category the associated field is attached to
		/// </summary>
		string Category { get; }

		/// <summary>
		/// Gets the name of the field this field is associated with
		/// </summary>
		string Field { get; }

		/// <summary>
		/// Gets the field Metamodel
		/// </summary>
		IFieldDefinition MetaModel { get; }

		/// <summary>
		/// Gets the property defining the fallback value used if the field is set to "AUTO" value and no values can be determined using the query.
		/// </summary>
		string FallbackValue { get; }

		/// <summary>
		/// Gets the property defining if the field should be visible in the Selector (Data Model) or not
		/// </summary>
		bool VisibleInSelector { get; }

		/// <summary>
		/// Gets the property defining if the field should be visible in the Editor (Model) or not.
		/// </summary>
		bool VisibleInEditor { get; }

		/// <summary>
		/// Gets the query to allow the UI for listing values within the selection.
		/// </summary>
		string DataQuery { get; }

		/// <summary>
		/// Gets the query to determine if an action should be triggered when a value is selected withing
		/// </summary>
		string TriggeredQuery { get; }

		/// <summary>
		/// Gets the query to determine the upper limit in case of quantity fields.
		/// </summary>
		string UpperLimitQuery { get; }

		/// <summary>
		/// Gets the Tooltip associated with the upper limit in case of quantity fields.
		/// </summary>
		string UpperLimitTooltip { get; }

		/// <summary>
		/// Gets the query to determine if the field should be visible in the UI or not.
		/// </summary>
		string VisibilityConditionQuery { get; }

		/// <summary>
		/// Gets a value indicating whether the field association is shared
		/// </summary>
		bool IsShared { get; }

		/// <summary>
		/// Contains a list of the field associations which are used in the query dependencies
		/// </summary>
		List<IFieldAssociation> UsedFieldAssociations { get; set; }

		/// <summary>
		/// Gets or sets the data query result for testing purpose
		/// </summary>
		IRuleResult DataQueryResult { get; set; }

		#endregion
    }

    /*************************************************/
}
