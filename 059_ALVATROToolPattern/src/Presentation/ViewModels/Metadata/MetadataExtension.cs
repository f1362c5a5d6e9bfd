namespace ALVATRO.ToolPattern.Presentation.ViewModels.Metadata
{
    /// <summary>
    /// Provides a default implementation for the service to include metadata in view model.
    /// </summary>
    public class MetadataExtension : ExtensionBase, IMetadataExtension
    {
        public override void Attach(ViewModel owner)
        {
            // There is nothing required to do because this extension provides a default behavior.
        }

        public TMetadata GetMetadata<TMetadata>(ViewModel owner)
        {
            TMetadata metadata = default(TMetadata);
            if (!UIDispatcher.Current.CheckAccess())
            {
                // Reads are marshalled to the UI thread because the view's properties belong to
                // it.
                UIDispatcher.Current.Invoke(() => metadata = GetMetadata<TMetadata>(owner));
                return metadata;
            }

            var dependencyObject = owner.View as System.Windows.DependencyObject;
            if (dependencyObject != null)
            {
				return dependencyObject.GetValue<TMetadata>();
            }

            // The default value is returned when the view is unset or not a DependencyObject.
            return default(TMetadata);
        }
    }
}
