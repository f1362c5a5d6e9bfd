/*
 * XAML markup extension and attached property that bind a target to localized data from the
 * ILocalizationProvider obtained through the service locator. ProvideValue takes its resource key
 * from its own ResourceKey or, when that is null, from a static resource lookup keyed by the
 * ResourceKey dependency property object. It then binds to the Data path of the object the
 * provider returns. Setting the attached ResourceKey on a FrameworkElement stores the value in
 * that element's Resources under the same key, which is where the lookup reads it. GetResourceKey
 * and SetResourceKey move to the UI dispatcher thread before touching either form.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

using CommonServiceLocator;

using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Logging;


namespace ALVATRO.ToolPattern.Presentation.Localization
{
    /// <summary>
    /// Provides a way to dynamically binding to a aplication resource.
    /// </summary>
    public class LocalizeExtension : MarkupExtension
    {
        public static readonly DependencyProperty ResourceKeyProperty = DependencyProperty.RegisterAttached(
            "ResourceKey",
            typeof(string),
            typeof(LocalizeExtension),
            new PropertyMetadata(OnResourceKeyChanged));

        /// <summary>
        /// Private helper property, held as a dynamic resource reference to the stored key so that
        /// changes to that resource entry can be detected.
        /// </summary>
        private static readonly DependencyProperty GuardProperty = DependencyProperty.RegisterAttached(
            "Guard",
            typeof(string),
            typeof(LocalizeExtension),
            new PropertyMetadata(OnGuardChanged));

        /// <summary>
        /// Uses the DependencyProperty object itself as the resource key, which is the same key
        /// OnResourceKeyChanged writes into element resources.
        /// </summary>
        private static readonly StaticResourceExtension resourceKey = new StaticResourceExtension(ResourceKeyProperty);
        /// <summary>
        /// Used only to ask the designer whether design mode is active.
        /// </summary>
        private readonly DependencyObject dependencyObject = new DependencyObject();

        public LocalizeExtension(string name)
        {
            this.Name = name;
        }

        public LocalizeExtension()
        {
        }

        /// <summary>
        /// Gets or sets the resource key.
        /// </summary>
        public string ResourceKey { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Senders that are not a FrameworkElement are ignored. For elements, the new key is stored
        /// in Resources and Guard is pointed at that entry.
        /// </summary>
        private static void OnResourceKeyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if ( element != null )
            {
                element.Resources[ResourceKeyProperty] = e.NewValue;
                element.SetResourceReference(GuardProperty, ResourceKeyProperty);
            }
        }

        /// <summary>
        /// If the resource entry that Guard tracks becomes a different object, the attached value
        /// is written back, so the entry keeps matching the element's ResourceKey.
        /// </summary>
        private static void OnGuardChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if ( element != null )
            {
                object resourceKey = element.GetValue(ResourceKeyProperty);
                if ( resourceKey != e.NewValue )
                {
                    element.Resources[ResourceKeyProperty] = resourceKey;
                }
            }
        }

        /// <summary>
        /// Gets the resource key.
        /// </summary>
        public static string GetResourceKey(object componentObject)
        {
            // Off the UI thread, the method calls itself again through the dispatcher and returns
            // the captured result. That result replaces the initial string.Empty and may be null.
            if (!UIDispatcher.Current.CheckAccess())
            {
                string currentResoruceKey = string.Empty;
                UIDispatcher.Current.Invoke(() =>
                {
                    currentResoruceKey = GetResourceKey(componentObject);
                });
                return currentResoruceKey;
            }

            // A LocalizeExtension is checked before a DependencyObject. Any other object yields
            // null.
            var extension = componentObject as LocalizeExtension;
            
            if (extension != null)
            {
                return extension.ResourceKey;
            }

            var dependencyObject = componentObject as DependencyObject;

            if (dependencyObject != null)
            {
                return (string)dependencyObject.GetValue(ResourceKeyProperty);
            }

            return null;
        }

        /// <summary>
        /// Sets the resource key.
        /// </summary>
        public static void SetResourceKey(object componentObject, string resourceKey)
        {
            if (!UIDispatcher.Current.CheckAccess())
            {
                UIDispatcher.Current.Invoke(() =>
                {
                    SetResourceKey(componentObject, resourceKey);
                });

                return;
            }

            // Objects of neither kind are ignored without error.
            var extension = componentObject as LocalizeExtension;
            
            if (extension != null)
            {
                extension.ResourceKey = resourceKey;
            }

            var dependencyObject = componentObject as DependencyObject;

            if (dependencyObject != null)
            {
                dependencyObject.SetValue(ResourceKeyProperty, resourceKey);
            }
        }

        /// <summary>
        /// Gets the IsInDesignMode.
        /// </summary>
        public bool IsInDesignMode => DesignerProperties.GetIsInDesignMode(this.dependencyObject);

        /// <summary>
        /// Provides the value for this markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // In the designer, returns placeholder text built from Name and does not touch the
            // service locator.
            if ( this.IsInDesignMode )
            {
                return string.Format("Localized - {0}", this.Name);
            }

            var target = ServiceProvider.GetService<IProvideValueTarget>(serviceProvider);

            var setter = target.TargetObject as Setter;

            // Inside a Setter the binding itself becomes the setter value (see below).
            var localizationProvider = ServiceLocator.Current.GetInstance<ILocalizationProvider>();

            // An explicit ResourceKey wins. Otherwise the key comes from the resource stored under
            // ResourceKeyProperty, which the attached property fills.
            var resolvedResourceKey = this.ResourceKey ?? (string)resourceKey.ProvideValue(serviceProvider);

            // Binds by path Data on the provider's result, so the target follows that object's
            // Data value.
            var binding = new Binding("Data")
                            {
                                Source = localizationProvider.GetLocalizedData(resolvedResourceKey, this.Name)
                            };

            if ( setter != null )
            {
                return binding;
            }

            // Outside a Setter, Binding.ProvideValue attaches the binding to the target property.
            return binding.ProvideValue(serviceProvider);
        }
    }
}
