using System.Windows;
using System.Windows.Controls;
using ALVATRO.ToolPattern;
using ALVATRO.GraphicalToolbox.Utils;

namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// Represents a drop target tracker object needed in DragDrop operations.
    /// The target is a ContentControl and the item is its DataSource or, when that is not set, the ContentControl itself.
    /// </summary>
    public class ContentControlDropTargetTracker : DropTargetTrackerBase
    {
        #region Dependency Properties

        /// <summary>
        /// Identified the ContentControll dependency property.
        /// </summary>
        public static readonly DependencyProperty ContentControlProperty = DependencyProperty.Register(
            "ContentControl",
            typeof(ContentControl),
            typeof(ContentControlDropTargetTracker),
            new FrameworkPropertyMetadata());

        /// <summary>
        /// Identified the DataSource dependency property.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource",
            typeof(object),
            typeof(ContentControlDropTargetTracker),
            new FrameworkPropertyMetadata());


        /// <summary>
        /// ContentControl dependency property.
        /// </summary>
        /// <value>Target ContentControl object.</value>
        public ContentControl ContentControl
        {
            get
            {
                return (ContentControl)GetValue(ContentControlProperty);
            }

            set
            {
                SetValue(ContentControlProperty, value);
            }
        }


        /// <summary>
        /// DataSource dependency property.
        /// </summary>
        /// <value>DataSource object that should be returned by GetItem method instead of the ContentControl.</value>
        public object DataSource
        {
            get
            {
                return GetValue(DataSourceProperty);
            }

            set
            {
                SetValue(DataSourceProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Freezable requires this factory so that clones and frozen copies are of this tracker
        /// type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new ContentControlDropTargetTracker();
        }

        /// <summary>
        /// Sets the ContentControl property to the specified ContentControl object.
        /// </summary>
        /// <param name="depObject">The ContentControl object.</param>
        /// <exception cref="ArgumentNullException">depObject is null reference.</exception>
        public override void Attach(DependencyObject depObject)
        {
            Requires.NotNull(depObject, "depObject");

            // Objects that are not a ContentControl are ignored, leaving any previously set
            // ContentControl in place.
            ContentControl contentControl = depObject as ContentControl;
            if (contentControl != null)
            {
                ContentControl = contentControl;
            }
        }


        /// <summary>
        /// Gets the DataSource, or the target ContentControl when DataSource is not set, when the mouse is above the control; otherwise, null.
        /// </summary>
        /// <returns>The DataSource or the target ContentControl if the cursor is above the ContentControl; otherwise, null.</returns>
        /// <exception cref="InvalidOperationException">ContentControl property is not set.</exception>
        public override object GetItem()
        {
            // Throws when neither Attach with a ContentControl nor a direct assignment has set the
            // target.
            if (ContentControl == null)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.Error_SourceControlNotSet, "ContentControl");
            }

            // An item is reported only while the cursor is over the control, so drops elsewhere
            // get null.
            bool isMouseOver = MouseUtilities.IsMouseOver(ContentControl);

            if (isMouseOver)
            {
                // DataSource takes precedence; the control itself is returned only when DataSource
                // is null.
                if (DataSource != null)
                {
                    return DataSource;
                }

                return ContentControl;
            }


            return null;
        }
    }
}
