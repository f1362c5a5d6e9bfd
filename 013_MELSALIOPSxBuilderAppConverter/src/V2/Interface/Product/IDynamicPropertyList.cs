/*
 * Attaches property usages to an object and looks them up by name. A lookup can return the usage
 * itself, a string value or a typed value, a Try form that reports success, or a presence check.
 * The list also carries a display order.
 */
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
  public interface IDynamicPropertyList
  {
    List<IPropertyUsage> PropertyList { get; set; }

    IPropertyUsage GetDynamicProperty(string propertyName);
    string GetPropertyValue(string propertyName);
    TType GetPropertyValue<TType>(string propertyName);
    bool TryGetPropertyValue(string propertyName, out string value);
    bool HasProperty(string propertyName);
    int DisplayOrder { get; set; }
  }
}
