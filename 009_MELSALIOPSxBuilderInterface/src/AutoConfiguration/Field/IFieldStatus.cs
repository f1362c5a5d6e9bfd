using System;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// UI state shared by every field: visibility, read-only flag and upper limit state.
    /// </summary>
    public interface IFieldStatus : IVisibility
    {
        /// <summary>
        /// Gets or sets a value indicating whether corresponding UI component is readonly
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the upper limit value has been computed
        /// </summary>
        bool UpperLimitValueIsSet { get; set; }

        /// <summary>
        /// Gets the upper limit tooltip if the field has a upper limit execution
        /// </summary>
        String UpperLimitTooltip { get; }

        /// <summary>
        /// Gets a value indicating whether the current field contains the default value
        /// </summary>
        bool IsDefault { get; }
    }
}
