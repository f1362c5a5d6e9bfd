/*
 * Narrows a field to one whose value is a sequence of GenericType items.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field
{
  public interface ICollectionField<GenericType> : IAbstractField
  {
    IEnumerable<GenericType> Value { get; set; }
  }
}
