using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper
{
	/// <summary>
	/// Handles culture info
	/// </summary>
	public static class CultureHelper
	{
		
		/// <summary>
		/// Shared static cache of the last number format, which the fallback parser mutates.
		/// Concurrent callers share this state without any locking.
		/// </summary>
		private static NumberFormatInfo _lastConversionFormatUsed;
		private static string _formatName;

		/// <summary>
		/// Installed cultures
		/// </summary>
		public static readonly IEnumerable<CultureInfo> Cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
		/// <summary>
		/// Installed cultures sorted by display name
		/// </summary>
		public static readonly IEnumerable<CultureInfo> SortedCultures = Cultures.OrderBy(culture => culture.DisplayName);

		/// <summary>
		/// Convert value to double using invariant culture
		/// </summary>
		/// <param name="stringToConvert"></param>
		/// <returns></returns>
		public static double ConvertStringToDoubleWithInvariantCulture(string stringToConvert)
		{
			try
			{
				return Convert.ToDouble(stringToConvert, NumberFormatInfo.InvariantInfo);
			}
			catch (Exception)
			{
				// Any parse failure, including null or malformed text, yields 0, so a real zero
				// and an error look the same.
				return 0;
			}
		}

		/// <summary>
		/// Convert value to double
		/// </summary>
		/// <param name="stringToConvert"></param>
		/// <param name="useCurrentCuture">True to use current culture or false for Invariant culture</param>
		/// <returns></returns>
		public static double ConvertStringToDouble(string stringToConvert, bool useCurrentCuture)
		{
			try
			{
				// False selects the invariant culture.
				CultureInfo culture = useCurrentCuture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
				if (culture == null)
				{
					culture = CultureInfo.CurrentCulture;
				}

				// The clone is refreshed when the culture name changes or after the fallback below
				// has guessed separators.
				if (_lastConversionFormatUsed == null || _formatName != culture.EnglishName)
				{
					_lastConversionFormatUsed = culture.NumberFormat.Clone() as NumberFormatInfo;
					_formatName = culture.EnglishName;
				}
				return Convert.ToDouble(stringToConvert, _lastConversionFormatUsed);

			}
			catch (Exception)
			{
				_formatName = null;
				// Clean the string of strange characters
				string valueToParse = stringToConvert.Trim();

				// The last ',' or '.' is taken as the decimal separator. For example, in "1.234,5"
				// the ',' at index 5 becomes the decimal separator. A null input throws here,
				// outside the try.
				int index = valueToParse.LastIndexOfAny(new[] { ',', '.' }, valueToParse.Length - 1);
				if (index != -1)
				{
					_lastConversionFormatUsed.NumberDecimalSeparator =
						_lastConversionFormatUsed.CurrencyDecimalSeparator =
						valueToParse[index].ToString();
				}

				// Determine thousands separator
				index = index - 1;
				if (index > 0)
				{
					// Searches backwards from just before the decimal mark for ',', '.' or ' ' as the
					// group separator. In "1.234,5" the '.' at index 1 becomes the group separator.
					index = valueToParse.LastIndexOfAny(new[] { ',', '.', ' ' }, index);
					if (index != -1)
					{
						_lastConversionFormatUsed.NumberGroupSeparator =
							_lastConversionFormatUsed.CurrencyGroupSeparator =
							valueToParse[index].ToString();
					}
				}

				double formattedValue = 0;
				// The TryParse result is ignored, so unparsable text returns 0.
				double.TryParse(valueToParse, NumberStyles.AllowThousands | NumberStyles.Float,
					_lastConversionFormatUsed, out formattedValue);

				return formattedValue;
			}
		}

		/// <summary>
		/// Converts value to integer
		/// </summary>
		/// <param name="stringToConvert"></param>
		/// <returns></returns>
		public static int ConvertStringToInt(string stringToConvert)
		{
			try
			{
				// Unlike the double converters, this uses the current culture's format directly
				// and logs any failure before returning 0.
				return Convert.ToInt32(stringToConvert, CultureInfo.CurrentCulture.NumberFormat);
			}
			catch (Exception e)
			{
				ApplicationContext.Logger.Error(e.Message + " : " + stringToConvert);
				return 0;
			}
		}
		/// <summary>
		/// Converts value to string
		/// </summary>
		/// <param name="doubleToConvert"></param>
		/// <returns></returns>
		public static string ConvertDoubleToString(double doubleToConvert)
		{
			try
			{
				return Convert.ToString(doubleToConvert, GetCulture().NumberFormat);
			}
			catch (Exception e)
			{
				ApplicationContext.Logger.Error(e.Message);
				return string.Empty;
			}

		}

		/// <summary>
		/// A null culture falls back to GetCulture. The "C" format also applies that culture's
		/// currency symbol and decimal digits.
		/// </summary>
		public static string Curency(double sum, CultureInfo culture = null)
		{
			try
			{
				return string.Format(culture == null ? GetCulture() : culture, "{0:C}", sum);
			}
			catch (Exception e)
			{
				ApplicationContext.Logger.Error(e.Message);
				return string.Empty;
			}

		}

		/// <summary>
		/// Returns the culture
		/// </summary>
		/// <returns></returns>
		public static CultureInfo GetCulture()
		{
			CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// Reads the same property twice; the result is always CultureInfo.CurrentCulture.
			try
			{
				culture = System.Globalization.CultureInfo.CurrentCulture;
			}
			catch
			{
			}

			return culture;
		}

	}
}
