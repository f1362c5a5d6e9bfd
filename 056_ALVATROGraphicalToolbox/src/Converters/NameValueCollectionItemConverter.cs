/*
 * Converts a bound NameValueCollection to the value stored under the key given as the converter
 * parameter, for one-way binding; one shared instance is exposed through Instance.
 */
namespace ALVATRO.GraphicalToolbox.Converters
{

    using System;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Returns the value of a <see cref="NameValueCollection"/> entry whose key is the converter parameter
    /// </summary>
    public class NameValueCollectionItemConverter : IValueConverter
    {
        private static readonly NameValueCollectionItemConverter _instance =
            new NameValueCollectionItemConverter();

        public static NameValueCollectionItemConverter Instance
        {
            get
            {
                return _instance;
            }
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var nvc = value as NameValueCollection;
            if (nvc != null)
            {
                // A missing key yields null, and a non-string parameter is looked up as a null
                // key.
                return nvc[parameter as string];
            }
            // Any other bound value, including null, throws.
            throw ALVATRO.ToolPattern.ExceptionBuilder.NotSupported();
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the one-way direction is supported.
            throw ALVATRO.ToolPattern.ExceptionBuilder.NotSupported();
        }
    }
}
