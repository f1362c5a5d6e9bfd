/*
 * Builds Property descriptors from reflection data. Data properties read and write through an
 * IEditable's Data when given one, and otherwise through the object itself.
 */
namespace ALVATRO.ToolPattern.Presentation.Data
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    internal class PropertyFactory
    {
        internal static Property CreateProperty(PropertyInfo propertyInfo, Func<object,object> getter, Action<object,object> setter)
        {
            // A property without a getter or setter gets a null delegate, so Property.CanGetValue
            // and CanSetValue follow PropertyInfo.CanRead and CanWrite.
            return new Property(propertyInfo, propertyInfo.CanRead ? getter : null, propertyInfo.CanWrite ? setter : null); 
        }

        internal static Property CreateDataProperty(PropertyInfo propertyInfo)
        {
            // The IEditable check runs on every call, so the same descriptor works on an adapter
            // and on a plain data object.
            return CreateProperty(propertyInfo,
                (o) => o is IEditable ? propertyInfo.GetValue(((IEditable)o).Data, null) : propertyInfo.GetValue(o, null),
                (o,v) =>
                {
                    if (o is IEditable)
                    {
                        propertyInfo.SetValue(((IEditable)o).Data, v, null);
                    }
                    else
                    {
                        propertyInfo.SetValue(o, v, null);
                    }
                });
        }

        internal static Property CreateProperty(PropertyInfo propertyInfo)
        {
            return CreateProperty(propertyInfo, o => propertyInfo.GetValue(o, null), (o,v) => propertyInfo.SetValue(o, v, null));
        }

        internal static IEnumerable<Property> CreateProperties(Type typeOfData)
        {
            List<Property> result = new List<Property>();

            // One data property is made for each property that GetProperties returns on the given
            // type.
            foreach (PropertyInfo item in typeOfData.GetProperties())
            {
                result.Add(CreateDataProperty(item));
            }

            return result;
        }
    }
}
