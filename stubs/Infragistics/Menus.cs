// Stand-in for the Infragistics WPF controls (outside library), written for this project:
// the menu item of the menu control, a WPF MenuItem that also reports its checking through a
// plain Checked event.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>A menu item, shown as a WPF <see cref="MenuItem"/>.</summary>
    public class XamMenuItem : MenuItem
    {
        /// <summary>Raised when the item becomes checked.</summary>
        public new event EventHandler Checked;

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);

            EventHandler handler = Checked;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
