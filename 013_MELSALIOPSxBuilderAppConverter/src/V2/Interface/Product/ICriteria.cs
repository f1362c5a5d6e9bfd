/*
 * A property usage that can be flagged as implicit and as selected.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface ICriteria : IPropertyUsage
  {
    bool IsImplicit { get; set; }
    bool IsSelected { get; set; }
  }
}
