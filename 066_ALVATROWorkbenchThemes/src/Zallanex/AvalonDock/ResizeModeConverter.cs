namespace ALVATRO.Workbench.Themes.Zallanex.AvalonDock
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation;
    using Xceed.Wpf.AvalonDock.Layout;

    /// <summary>Provides a resize mode converter.</summary>
    public class ResizeModeConverter : IMultiValueConverter
    {
        /// <summary>Converts source values to a value for the binding target. The data is passed to a converter.</summary>
        /// <param name="values">The source data being passed to the target.</param>
        /// <param name="targetType">The System.Type of data that should be returned by the converter.</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
        /// <param name="culture">The culture of the conversion.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the first value is read; a missing or non-pane value leaves the target
            // unchanged through DoNothing.
            if (values != null && values.Length > 0)
            {
                LayoutAnchorablePane pane = values[0] as LayoutAnchorablePane;
                if (pane != null)
                {
                    // The most restrictive child mode wins: NoResize over CanMinimize over
                    // CanResize. Children of [CanResize, CanMinimize] give CanMinimize, and any
                    // NoResize child stops the loop with NoResize. An empty pane gives CanResize.
                    ResizeMode resizeMode = ResizeMode.CanResize;
                    foreach (LayoutAnchorable page in pane.Children)
                    {
                        ResizeMode childMode = Attached<ResizeMode>.GetValue(page);
                        if (childMode == ResizeMode.NoResize)
                        {
                            resizeMode = ResizeMode.NoResize;
                            break;
                        }

                        // Any other mode, such as CanResizeWithGrip, is treated like CanResize.
                        if (childMode == ResizeMode.CanMinimize)
                        {
                            resizeMode = ResizeMode.CanMinimize;
                        }
                    }

                    return resizeMode;
                }
            }

            return Binding.DoNothing;
        }

        /// <summary>Converts a binding target value to the source binding values.</summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>An array of values that have been converted from the target value back to the source values.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw ExceptionBuilder.NotSupported();
        }
    }
}
