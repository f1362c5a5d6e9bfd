/*
 * Attached behavior that keeps a DataGrid column sized to its current content. When ElementName is
 * set on an element inside a DataGridCell, it finds that cell and subscribes to the element's size
 * changes. On each change it sets the column width to one pixel and then back to Auto. The string
 * value itself is never read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MELSALIO.Common.CustomControls.Helpers;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View.Helper
{
    public sealed class ShrinkDataGridColumnBehavior : IDisposable
    {
        /// <summary>
        /// The change callback is registered here, so setting the attached property is what turns
        /// the behavior on.
        /// </summary>
        public static readonly DependencyProperty ElementNameProperty =
            DependencyProperty.RegisterAttached("ElementName", typeof(string), typeof(ShrinkDataGridColumnBehavior), new UIPropertyMetadata(null, OnElementNamePropertyChanged));

        public static string GetElementName(UIElement gridItem)
        {
            return (string)(gridItem.GetValue(ElementNameProperty));
        }

        public static void SetElementName(UIElement gridItem, string value)
        {
            gridItem.SetValue(ElementNameProperty, value);
        }

        public static void OnElementNamePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
        {
            FrameworkElement element = dependencyObject as FrameworkElement;
            // Only FrameworkElement raises SizeChanged, so other elements are skipped.
            if (element == null)
            {
                return;
            }

            // The cell is found once, when the property is set, and the lambda keeps that
            // reference.
            DataGridCell cell = ControlHelper.GetParent<DataGridCell>(dependencyObject);
            element.SizeChanged += (sender, sizeChangedArgument) =>
            {
                // A fixed pixel width comes first so that Auto then measures the content afresh.
                // Without it the column keeps its earlier, wider auto width and could not shrink.
                cell.Column.Width = new DataGridLength(1.0, DataGridLengthUnitType.Pixel);
                cell.Column.Width = new DataGridLength(1.0, DataGridLengthUnitType.Auto);
            };
        }

        public void Dispose()
        {
        }
    }
}
