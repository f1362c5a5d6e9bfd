// Stand-in for Infragistics.Controls.Menus.XamMenuItem (Infragistics WPF menus; not served by the package
// registry), written for this project with only the members JaldaVex (034) calls: a menu item that can be checked,
// raising Checked when it becomes checked.
using System;
using System.Windows;

namespace Infragistics.Controls.Menus
{
    public class XamMenuItem : DependencyObject
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked",
            typeof(bool),
            typeof(XamMenuItem),
            new PropertyMetadata(false, OnIsCheckedChanged));

        public event EventHandler Checked;

        public bool IsChecked
        {
            get { return (bool)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = (XamMenuItem)d;
            if ((bool)e.NewValue && item.Checked != null)
            {
                item.Checked(item, EventArgs.Empty);
            }
        }
    }
}
