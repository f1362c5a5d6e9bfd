// Stand-in for Prism (the outside WPF composition library), written for this project:
// the context of the region a view is in, as an attached property of the view.
using System;
using System.Windows;

namespace Prism.Regions
{
    public static class RegionContext
    {
        /// <summary>Set by BindRegionContextToDependencyObjectBehavior on the views of a region.</summary>
        public static readonly DependencyProperty ContextProperty = DependencyProperty.RegisterAttached(
            "Context", typeof(object), typeof(RegionContext));

        public static object GetContext(DependencyObject view)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            return view.GetValue(ContextProperty);
        }

        public static void SetContext(DependencyObject view, object value)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            view.SetValue(ContextProperty, value);
        }
    }
}
