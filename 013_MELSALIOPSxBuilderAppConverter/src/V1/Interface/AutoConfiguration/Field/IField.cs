/*
 * Typed single-value field exposing its current value and a read-only default.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
  public interface IField<GenericType> : IAbstractField
  {
    GenericType Value { get; set; }

    GenericType DefaultValue { get; }
  }
}
