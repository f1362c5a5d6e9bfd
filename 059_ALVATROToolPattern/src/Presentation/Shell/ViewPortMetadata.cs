namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// ViewPort metadata definition for XAML usage.
    /// </summary>
    public class ViewPortMetadata : DependencyObject, IViewPortMetadata
    {
        /// <summary>
        /// Gets the view port metadata id property.
        /// </summary>
        public static DependencyProperty IdProperty = DependencyProperty
                .Register(nameof(Id), typeof(string), typeof(ViewPortMetadata));

        /// <summary>
        /// Gets the view port metadata tool name property.
        /// </summary>
        public static DependencyProperty ToolNameProperty = DependencyProperty
                .Register(nameof(ToolName), typeof(string), typeof(ViewPortMetadata));

        /// <summary>
        /// Gets the view port metadata icon property.
        /// </summary>
        public static DependencyProperty ToolIconProperty = DependencyProperty
                .Register(nameof(ToolIcon), typeof(ImageSource), typeof(ViewPortMetadata));

        /// <summary>
        /// Gets the view port metadata project property.
        /// </summary>
        public static DependencyProperty ProjectNameProperty = DependencyProperty
            .Register(nameof(ProjectName), typeof(string), typeof(ViewPortMetadata));

        /// <summary>
        /// Gets the view port metadata view group property.
        /// </summary>
        public static DependencyProperty ViewGroupProperty = DependencyProperty
                .Register(nameof(ViewGroup), typeof(string), typeof(ViewPortMetadata));

        /// <summary>
        /// Gets the view port metadata location property.
        /// </summary>
        public static DependencyProperty LocationProperty = DependencyProperty
                .Register(nameof(Location), typeof(OpenLocation), typeof(ViewPortMetadata));

        /// <summary>
        /// Gets the view por metadata allow close property.
        /// </summary>
        public static DependencyProperty AllowCloseProperty = DependencyProperty
            .Register(nameof(AllowClose), typeof(bool), typeof(ViewPortMetadata), new PropertyMetadata(true));

        /// <summary>
        /// Gets the view port metadata id.
        /// </summary>
        /// <value>The view port metadata id.</value>
        public string Id
        {
            // When no Id is set, or it is set to null, the runtime type's full name is used. Each
            // subclass gets a distinct default, but plain instances of the same type share one.
            get { return (string)this.GetValue(IdProperty) ?? this.GetType().FullName; }
            set { this.SetValue(IdProperty, value); }
        }

        /// <summary>
        /// Gets the view port metadata tool name.
        /// </summary>
        /// <value>The view port metadata tool name.</value>
        public string ToolName
        {
            // ToolName, ProjectName and ViewGroup have no fallback and return null when unset.
            get { return (string)this.GetValue(ToolNameProperty); }
            set { this.SetValue(ToolNameProperty, value); }
        }

        /// <summary>
        /// Gets the view port metadata tool icon.
        /// </summary>
        /// <value>The view port metadata tool icon.</value>
        public ImageSource ToolIcon
        {
            get { return (ImageSource)this.GetValue(ToolIconProperty); }
            set { this.SetValue(ToolIconProperty, value); }
        }

        /// <summary>
        /// Gets the view port metadata project.
        /// </summary>
        /// <value>The view port metadata project.</value>
        public string ProjectName
        {
            get { return (string)this.GetValue(ProjectNameProperty); }
            set { this.SetValue(ProjectNameProperty, value); }
        }

        /// <summary>
        /// Gets the view port metadata view group.
        /// </summary>
        /// <value>The view port metadata view group.</value>
        public string ViewGroup
        {
            get { return (string)this.GetValue(ViewGroupProperty); }
            set { this.SetValue(ViewGroupProperty, value); }
        }

        /// <summary>
        /// Gets the view port metadata location.
        /// </summary>
        /// <value>The view port metadata location.</value>
        public OpenLocation Location
        {
            // When unset, this returns the default value of the OpenLocation type, because no
            // metadata default is registered.
            get { return (OpenLocation)this.GetValue(LocationProperty); }
            set { this.SetValue(LocationProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether allow close.
        /// </summary>
        /// <value>A value indicating whether allow close.</value>
        public bool AllowClose
        {
            // Defaults to true through the registered metadata, so views can be closed unless this
            // is set explicitly.
            get { return (bool)this.GetValue(AllowCloseProperty); }
            set { this.SetValue(AllowCloseProperty, value); }
        }
    }
}
