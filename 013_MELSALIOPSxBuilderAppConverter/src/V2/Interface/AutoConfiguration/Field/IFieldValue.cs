namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
/// <summary>
/// The interface for the basic Field view model.
/// </summary>
/// <typeparam name="TValue">
/// The type of the value.
/// </typeparam>
public interface IFieldValue<TValue> : IFieldConfigurationModel
{
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    TValue Value { get; set; }

    /// <summary>
    /// The value to use as the default for Value.
    /// </summary>
    TValue DefaultValue { get; set; }

    /// <summary>
    /// Copies this field's data into the given target field.
    /// </summary>
    void CopyTo(IFieldValue<TValue> target);
}
}
