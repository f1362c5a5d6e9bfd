using System.Text.RegularExpressions;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel
{
	/*************************************************/
	/// <summary>
	/// Defines the IFiedlDefinition interface.
	/// </summary>
	public interface IFieldDefinition : IConfigurationItem
	{
		/// <summary>
		/// Gets the interface of the associated field
		/// </summary>
		System.Type Interface { get; }

		/// <summary>
		/// Gets the Unit of the field value
		/// </summary>
		string Unit { get; }

		/// <summary>
		/// Gets the short Unit of the field value
		/// </summary>
		string ShortUnit { get; }

		/// <summary>
		/// Gets the fallback value to use if the field is set to "AUTO" and no values can be determined from the Query.
		/// </summary>
		string FallbackValue { get; }

		/// <summary>
		/// Gets the query to determine the possible values taking account the current configuration
		/// </summary>
		string DataQuery { get; }

		/// <summary>
		/// Gets the string pattern of the associated field
		/// </summary>
		string Pattern { get; }

		/// <summary>
		/// Gets the RegEx expression of the associated field (Deduced from the Pattern)
		/// </summary>
		Regex Expression { get; }

		/// <summary>
		/// Duplicates the metamodel as a new configuration item
		/// </summary>
		/// <param name="association">An optional field association</param>
		/// <returns>An instance of IFieldConfiguration</returns>
		IFieldConfigurationModel Duplicate(IFieldAssociation association = null);

		/// <summary>
		/// Gets a value indicating whether the metamodel is serialized or not
		/// </summary>
		bool IsSerialized { get; }
    }

    /*************************************************/
}
