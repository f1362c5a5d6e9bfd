/*
 * Ties a settable value and display, criteria and definition flags to an underlying Property,
 * while also exposing that property's metadata.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IPropertyUsage : IProperty
  {
    IProperty Property { get; }

    bool IsCriteria { get; set; }
    bool IsDisplayed { get; set; }
    string Value { get; set; }
    bool IncludedWhenRequired { get; set; }
    bool IsDefined { get; set; }
  }
}
