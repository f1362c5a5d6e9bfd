namespace MELSALIO.Common.CustomControls
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Windows.Data;
	using System.Windows.Media.Imaging;
	using MELSALIO.Common.Utilities;


	/// <summary>
	/// Convert from a string representing an image file name into a BitmapImage
	/// </summary>
	public class ImageFileNameConverter : IValueConverter
	{
		/// <summary>
		/// Shared by every converter instance and keyed by full file URI, so the same picture
		/// yields the same BitmapImage object.
		/// </summary>
		private static readonly Dictionary<Uri, BitmapImage> BitmapCache = new Dictionary<Uri, BitmapImage>();

		private static readonly object LockObject = new object();

		/// <summary>
		/// Fallback used whenever the requested file does not exist, so missing pictures share one
		/// cached entry.
		/// </summary>
		private readonly string _noImagePath = Path.Combine(ApplicationContext.Environment.ImagePath, "no_image.png");

		/// <summary>
		/// Converts a value. 
		/// </summary>
		/// <param name="value">The value produced by the binding source.</param>
		/// <param name="targetType">The type of the binding target property.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string fileName = value as string;
			// Null, empty or non-string values give null, letting the binding show no image.
			if (string.IsNullOrEmpty(fileName))
			{
				return null;
			}

			try
			{
				// Lock the cache
				lock (LockObject)
				{
					var path = Path.Combine(ApplicationContext.Environment.ImagePath, fileName);
					if (!File.Exists(path))
					{
						path = _noImagePath;
					}

					Uri uri = new Uri(path);
					if (BitmapCache.ContainsKey(uri))
					{
						return BitmapCache[uri];
					}

					// Once the cache holds more than 300 entries, one entry is removed before each
					// insert; Dictionary gives no ordering guarantee, so which entry goes is
					// unspecified.
					if (BitmapCache.Count > 300)
					{
						BitmapCache.Remove(BitmapCache.FirstOrDefault().Key);
					}

					BitmapCache[uri] = new BitmapImage(uri);
					// Any exception from path building, the URI or the bitmap load is swallowed
					// and gives null.
					return BitmapCache[uri];
				}
			}
			catch
			{
				// ArgumentException, ArgumentNullException, FileNotFoundException, NotSupportedException,DirectoryNotFoundException,FileNotFoundException,IOException,UnauthorizedAccessException
				return null;
			}
		}

		/// <summary>
		/// Converts a value. 
		/// </summary>
		/// <param name="value">The value that is produced by the binding target.</param>
		/// <param name="targetType">The type to convert to.</param>
		/// <param name="parameter">The converter parameter to use.</param>
		/// <param name="culture">The culture to use in the converter.</param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
