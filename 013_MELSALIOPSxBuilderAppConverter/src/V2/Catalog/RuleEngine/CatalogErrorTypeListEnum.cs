namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine
{
/// <summary>
/// Mandatory is the first member and so the default value of this enum.
/// </summary>
public enum CatalogErrorTypeListEnum
{
    /// <summary>
    /// The mandatory.
    /// </summary>
    Mandatory,

    /// <summary>
    /// The obsolete.
    /// </summary>
    Obsolete,

    /// <summary>
    /// The available.
    /// </summary>
    Available
}
}
