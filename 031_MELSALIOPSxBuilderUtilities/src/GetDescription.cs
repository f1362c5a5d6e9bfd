/*
 * Returns the DescriptionAttribute text of the field named by value.ToString(), such as an enum
 * member. It returns an empty string when there is no such field or attribute, or when any
 * exception is thrown, including for a null value.
 */
using System.Reflection;
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.Utilities
{
    public static class GetDescription
    {
        public static string From(object value)
        {
            try
            {
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (null != fi)
                {
                    object[] attrs = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if (attrs != null && attrs.Length > 0)
                        return ((DescriptionAttribute)attrs[0]).Description;
                }

                return "";
            }
            catch
            {
                return "";
            }
        }        
    }
}
