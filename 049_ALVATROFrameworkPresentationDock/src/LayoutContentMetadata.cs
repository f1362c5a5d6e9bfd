/*
 * Keeps per-content docking metadata as an attached property on AvalonDock LayoutContent, created
 * lazily on first request. GetMetadata creates the object, binds the content's
 * Attached<ResizeMode>.ValueProperty to its ResizeMode and, for anchorables, hooks Hiding. On
 * hiding, the handler saves Trackable && Persistent into a separate Persistent attached property
 * and drops the metadata, so GetPersistent can still answer afterwards.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Xceed.Wpf.AvalonDock.Layout;

using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Presentation.Docking;


namespace ALVATRO.Framework.Presentation.Docking
{
    public class LayoutContentMetadata : ALVATRO.ToolPattern.ComponentModel.PropertyChangedBase
    {
        /// <summary>
        /// Private, so only this class reads or writes the metadata instance stored here.
        /// </summary>
        private static readonly DependencyProperty MetadataProperty =
                                                DependencyProperty.RegisterAttached("Metadata",
                                                typeof(LayoutContentMetadata), typeof(LayoutContentMetadata));

        private static readonly DependencyProperty PersistentProperty =
                                                DependencyProperty.RegisterAttached("Persistent", typeof(bool), typeof(LayoutContentMetadata));

        private ResizeMode resizeMode;

        internal DockingState DockingState { get; set; }

        internal DockingPosition DockingPosition { get; set; }

        internal DockingPath DockingPath { get; set; }

        public ResizeMode ResizeMode
        {
            get { return resizeMode; }
            set
            {
                resizeMode = value;
                // Notifies so the binding created in GetMetadata pushes the new mode onto the
                // content's attached value.
                OnPropertyChanged("ResizeMode");
            }
        }

        internal int? TabOrder { get; set; }

        internal bool Trackable { get; set; }

        internal bool Persistent { get; set; }

        internal DateTime LastActive { get; set; }

        /// <summary>
        /// Defaults are resizable, docked and persistent. Trackable stays false, so GetPersistent
        /// reports false until it is set.
        /// </summary>
        private LayoutContentMetadata()
        {
            ResizeMode = ResizeMode.CanResize;
            DockingState = DockingState.Docked;
            Persistent = true;
        }

        public static LayoutContentMetadata GetMetadata(LayoutContent content)
        {
            LayoutContentMetadata metadata = content.GetValue(MetadataProperty) as LayoutContentMetadata;

            if (metadata == null)
            {
                metadata = new LayoutContentMetadata();

                // Stored before the hook and binding, so a later call on the same content returns
                // this instance instead of creating another.
                content.SetValue(MetadataProperty, metadata);

                if (content is LayoutAnchorable)
                    ((LayoutAnchorable)content).Hiding += OnAnchorableHiding;

                BindingOperations.SetBinding(content, Attached<ResizeMode>.ValueProperty, new Binding("ResizeMode") { Source = metadata });
            }

            return metadata;
        }

        public static bool GetPersistent(LayoutAnchorable content)
        {
            LayoutContentMetadata metadata = content.GetValue(MetadataProperty) as LayoutContentMetadata;

            if (metadata != null)
            {
                // Both flags must hold; a fresh instance yields false because Trackable starts
                // false.
                return metadata.Trackable && metadata.Persistent;
            }

            // No metadata means it was never requested or was dropped on hiding; falls back to the
            // saved value, false when nothing saved it.
            return (bool)content.GetValue(PersistentProperty);
        }

        private static void OnAnchorableHiding(object sender, EventArgs e)
        {
            LayoutAnchorable content = sender as LayoutAnchorable;

            if (content != null)
            {
                // Unsubscribes first so the handler runs once per metadata instance; a later
                // GetMetadata call creates new metadata and hooks Hiding again.
                content.Hiding -= OnAnchorableHiding;
                LayoutContentMetadata metadata = content.GetValue(MetadataProperty) as LayoutContentMetadata;

                if (metadata != null)
                {
                    content.SetValue(PersistentProperty, metadata.Trackable && metadata.Persistent);
                }

                content.ClearValue(MetadataProperty);
            }
        }
    }
}
