using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field
{
    /// <summary>
    /// Interface generic to user input from UI
    /// </summary>
    /// <typeparam name="TValue">Generic type of the value to hold</typeparam>
    public interface IFieldValue<TValue> : IFieldConfigurationModel, IFieldStatus
    {
        /// <summary>
        /// Gets or sets the value of this instance.
        /// </summary>
        TValue Value { get; set; }

        /// <summary>
        /// Gets or sets the default value of this instance.
        /// </summary>
        TValue DefaultValue { get; set; }

        /// <summary>
        /// Copies the current data to the target
        /// </summary>
        /// <param name="target">The object where to copy current data</param>
        void CopyTo(IFieldValue<TValue> target);
    }
}
