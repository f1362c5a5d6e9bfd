/*
 * Returns the DescriptionAttribute text on the field named by value.ToString(), typically an enum
 * member. A missing field, a missing attribute or any exception, a null value included, gives an
 * empty string.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.GenericTools
{
    public static class GetDescription
    {
        public static string From(object value)
        {
            try
            {
                // Combined flag values such as "A, B" match no field name.
                var fi = value.GetType().GetField(value.ToString());
                if (null != fi)
                {
                    var descriptionAttributes = fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), true);

                    if (descriptionAttributes != null && descriptionAttributes.Length > 0) return ((System.ComponentModel.DescriptionAttribute)descriptionAttributes[0]).Description;
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
