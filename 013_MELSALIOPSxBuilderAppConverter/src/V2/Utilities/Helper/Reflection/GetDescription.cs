/*
 * From returns the text of the first DescriptionAttribute on the enum member matching value,
 * locating the field by value.ToString(). It returns an empty string when there is no attribute,
 * no matching field (such as a combined flags value), or any exception.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.Reflection
{
    public static class GetDescription
    {
        /// <summary>
        /// Get attribute value on enum
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String From( object value )
        {
            try
            {
                FieldInfo fi = value.GetType().GetField(value.ToString());

                if (null != fi)
                {
                    object[] attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);
                    if ((null != attributes) && (attributes.Length > 0))
                        return ((DescriptionAttribute)attributes[0]).Description;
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
