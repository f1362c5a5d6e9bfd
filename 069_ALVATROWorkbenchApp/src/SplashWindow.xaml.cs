using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ALVATRO.Workbench.App
{
    /// <summary>
    /// The splash window shown while the program starts: the Splash* settings, and the progress and message of
    /// the bootstrapper context (its DataContext while a run lasts).
    /// </summary>
    public partial class SplashWindow : Window
    {
        public SplashWindow()
        {
            InitializeComponent();

            AppSettings.SplashSettings splash = AppSettings.Current.Splash;
            this.logo.Source = Load(splash.Logo);
            this.background.Source = Load(splash.Background);
            if (splash.CopyrightYear > 0)
            {
                this.copyright.Text = string.Format(CultureInfo.CurrentCulture, "\u00A9 {0} {1}", splash.CopyrightYear, AppSettings.Current.Application.Manufacturer);
            }
        }

        /// <summary>
        /// An image file named relative to the program's folder; none when the setting is empty or the file is
        /// missing.
        /// </summary>
        private static BitmapImage Load(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            if (!File.Exists(path))
            {
                return null;
            }

            return new BitmapImage(new Uri(path, UriKind.Absolute));
        }
    }
}
