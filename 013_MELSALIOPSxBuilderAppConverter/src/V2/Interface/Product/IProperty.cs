/*
 * Get-only metadata for a property: name, display name, unit, fallback value, type string, and
 * Translation_EN and Translation_FR.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IProperty
  {
    string Name { get; }
    string DisplayName { get; }
    string Unit { get; }
    string FallbackValue { get; }
    string Type { get; }
    string Translation_EN { get; }
    string Translation_FR { get; }
  }
}
