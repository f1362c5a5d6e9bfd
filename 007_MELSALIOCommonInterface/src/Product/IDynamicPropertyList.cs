/*
 * An object whose properties live in a list of property usages. They can be read by name as raw
 * strings or as a typed value.
 */
using System.Collections.Generic;

namespace MELSALIO.Common.Interface.Product
{
    public interface IDynamicPropertyList
    {
        List<IPropertyUsage> PropertyList { get; set; }

        IPropertyUsage GetDynamicProperty(string propertyName);

        string GetPropertyValue(string propertyName);

        TType GetPropertyValue<TType>(string propertyName);

        /// <summary>
        /// Try pattern: the bool result says whether value was set.
        /// </summary>
        bool TryGetPropertyValue(string propertyName, out string value);

        bool HasProperty(string propertyName);

        int DisplayOrder { get; set; }
    }
}
