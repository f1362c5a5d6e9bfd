#region Using Directives
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using ALVATRO.ToolPattern.Presentation.Validation.Properties;

#endregion

namespace ALVATRO.ToolPattern.Presentation.Validation
{
	/// <summary>
	/// Interface for validation results formatters.
	/// </summary>
	public interface IValidationResultsFormatter
	{
		/// <summary>
		/// Formats the property validation result.
		/// </summary>
		/// <param name="results">The validation results.</param>
		/// <returns>A string containing the formatted property validation result.</returns>
		string FormatPropertyValidationResult(ValidationResults results);

		/// <summary>
		/// Formats the validation results.
		/// </summary>
		/// <param name="results">The validation results.</param>
		/// <returns>A string containing the formatted validation results.</returns>
		string FormatResult(IEnumerable<ValidationResults> results);
	}
}
