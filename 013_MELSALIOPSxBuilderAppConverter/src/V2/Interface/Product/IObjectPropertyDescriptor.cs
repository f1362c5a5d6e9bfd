/*
 * Describes one property with its name, its runtime Type, unit, fallback value, display name and
 * criterion flag, all get-only.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IObjectPropertyDescriptor : IDynamicPropertyList
  {
    string Name { get; }
    Type Type { get; }
    bool IsCriteria { get; }
    string Unit { get; }
    object FallbackValue { get; }
    string DisplayName { get; }
  }
}
