namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;

/// <summary>
/// The interface for the basic Field Status.
/// </summary>
public interface IFieldStatus : IVisibility
{
    bool IsReadOnly { get; set; }

    /// <summary>
    /// Tells whether UpperValue currently holds a limit.
    /// </summary>
    bool UpperLimitValueIsSet { get; set; }

    string UpperLimitTooltip { get; }

    bool IsDefault { get; }
}
}
