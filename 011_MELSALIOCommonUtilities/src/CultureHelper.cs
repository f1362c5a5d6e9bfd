using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MELSALIO.Common.Interface.Helper;

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    ///   Provides access to all cultures installed in the system. 
    /// </summary>
    public static class CultureHelper
    {
        /// <summary>
        ///   Used by ConvertStringToDouble for avoid memory allocation everytimes.
        /// </summary>
        private static NumberFormatInfo _lastConversionFormatUsed;
        /// <summary>
        /// Holds the culture name the cached format was cloned for, so the clone is rebuilt only
        /// when the culture changes.
        /// </summary>
        private static string _formatName;
        /// <summary>
        ///   Gets all cultures installed in the system.
        /// </summary>
        public static readonly IEnumerable<CultureInfo> Cultures;

        /// <summary>
        /// Gets all cultures installed in the system, sorted by their
        /// DisplayName property.
        /// </summary>
        public static readonly IEnumerable<CultureInfo> SortedCultures;

        /// <summary>
        /// Initializes a new instance of the CultureHelper class.
        /// </summary>
        static CultureHelper()
        {
            // Queried once per process; cultures installed later are not seen.
            Cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
            // OrderBy is deferred, so this sort runs again on every enumeration.
            SortedCultures = Cultures.OrderBy(culture => culture.DisplayName);
        }

        /// <summary>
        /// Convert a string to a double, work without infinite loop like in some case where other
        /// Convert methods crash or caught many exceptions leading to slower execution than this one.
        /// </summary>
        /// <param name="stringToConvert"></param>
        /// <returns></returns>
        public static double ConvertStringToDoubleWithInvariantCulture(this string stringToConvert)
        {
            try
            {
                // Invalid or overflowing input returns 0, the same as a genuine "0"; a null input
                // also gives 0.
                return Convert.ToDouble(stringToConvert, NumberFormatInfo.InvariantInfo);
            }
            catch (Exception)
            {
                return default(double);
            }
        }

        /// <summary>
        /// Convert a string to a double, available with CurrentCulture or default (neutral) format.
        /// Work without infinite loop like in some case where other
        /// Convert methods crash or caught many exceptions leading to slower execution than this class.
        /// </summary>
        /// <param name="stringToConvert"></param>
        /// <param name="useCurrentCuture"></param>
        /// <returns></returns>
        public static double ConvertStringToDouble(string stringToConvert, bool useCurrentCuture)
        {
            CultureInfo culture = null;
            try
            {
                // False selects the invariant culture.
                culture = useCurrentCuture? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }
                // The cached format is shared and not thread-safe; the fallback below mutates it.
                if (_lastConversionFormatUsed == null || _formatName != culture.EnglishName)
                {
                    _lastConversionFormatUsed = culture.NumberFormat.Clone() as NumberFormatInfo;
                    _formatName = culture.EnglishName;
                }
                return Convert.ToDouble(stringToConvert, _lastConversionFormatUsed);
            }
            catch (Exception)
            {
                // try alternative decimal/digit group separator
                _formatName = null;
                string s = stringToConvert.Trim();

                // detect decimal separator
                int idx = s.LastIndexOfAny(new[] { ',', '.' }, s.Length - 1);
                if (idx != -1)
                {
                    _lastConversionFormatUsed.CurrencyDecimalSeparator
                        = _lastConversionFormatUsed.NumberDecimalSeparator
                        = s[idx].ToString();
                }

                // detect grouping separator
                idx--;
                if(idx > 0)
                {
                    idx = s.LastIndexOfAny(new[] { ',', '.', ' ' }, idx);
                    if (idx != -1)
                    {
                        // These changes last only for this call; the next call rebuilds the
                        // cached format.
                        _lastConversionFormatUsed.CurrencyGroupSeparator
                            = _lastConversionFormatUsed.NumberGroupSeparator
                            = s[idx].ToString();
                    }
                }

                // try parse
                double result = 0;
                // A failed parse leaves the result at 0, so unreadable text returns 0.
                double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, _lastConversionFormatUsed, out result);
                return result;
            }
        }

        public static int ConvertStringToInt(string stringToConvert)
        {
            try
            {
                // Fractions, overflow and non-numeric text are logged and return 0.
                return Convert.ToInt32(stringToConvert, CultureInfo.CurrentCulture.NumberFormat);
            }
            catch (Exception exception)
            {
                ApplicationContext.Logger.Error(exception.Message + " : "+ stringToConvert);
                return default(int);
            }
        }

        public static string ConvertDoubleToString(double doubleToConvert)
        {
            try
            {
                return Convert.ToString(doubleToConvert, GetCulture().NumberFormat);
            }
            catch (Exception exception)
            {
                ApplicationContext.Logger.Error(exception.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Affiche le sum donné dans la monnaie par défaut
        /// du system
        /// </summary>
        /// <param name="sum">Valeur</param>
        /// <returns>Valeur affichée par exemple 12,50 €uro</returns>
        public static string Curency(double sum, CultureInfo culture = null) 
        {
            try
            {
                // Formatting "C" with 12.5 under fr-FR gives "12,50 €".
                return string.Format(culture == null ? GetCulture() : culture, "{0:C}", sum);
            }
            catch (Exception exception)
            {
                ApplicationContext.Logger.Error(exception.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Always returns CurrentCulture; the try block cannot change the outcome.
        /// </summary>
        public static CultureInfo GetCulture() 
        {
            var culture = CultureInfo.CurrentCulture;

            try
            {
                culture = CultureInfo.CurrentCulture;
            }
            catch
            {
            }

            return culture;
        }
    }
}
