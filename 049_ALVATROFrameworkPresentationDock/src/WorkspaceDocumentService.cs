/*
 * Reports which document of an AvalonDock DockingManager was last focused and raises
 * ActiveContentChanged when that changes. Initialize must run first: it stores the manager, hooks
 * its layout-changing and layout-changed events, and subscribes to the current LayoutRoot's
 * PropertyChanged. When the layout is replaced, the service leaves the old root before the swap
 * and joins the new one after it; Dispose removes these subscriptions.
 */
using System;

using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Presentation.Shell;


namespace ALVATRO.Framework.Presentation.Docking
{
    public class WorkspaceDocumentService : IWorkspaceDocumentService, ITabbedWorkspaceService, IDisposable
    {
        private DockingManager manager;
        private LayoutRoot layout;
        public event EventHandler ActiveContentChanged;

        public ViewModel GetActiveContent()
        {
            if (layout != null)
            {
                LayoutContent content = layout.LastFocusedDocument;

                // Null when no document has had focus or its content is not a ViewModel.
                return content != null ? content.Content as ViewModel : null;
            }

            return null;
        }

        public void Initialize(object workspaceDocumentsHost)
        {
            // A host that is not a DockingManager leaves the service inert: no events fire and
            // GetActiveContent returns null.
            manager = workspaceDocumentsHost as DockingManager;

            if (manager != null)
            {
                manager.LayoutChanging += new EventHandler(OnLayoutChanging);
                manager.LayoutChanged += new EventHandler(OnLayoutChanged);

                layout = manager.Layout;

                if (layout != null)
                {
                    layout.PropertyChanged += OnLayoutPropertyChanged;
                }
            }
        }

        private void OnLayoutPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LastFocusedDocument")
            {
                OnActiveContentChanged();
            }
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            layout = manager.Layout;

            if (layout != null)
            {
                layout.PropertyChanged += OnLayoutPropertyChanged;
            }
        }

        private void OnLayoutChanging(object sender, EventArgs e)
        {
            if (layout != null)
            {
                layout.PropertyChanged -= OnLayoutPropertyChanged;
            }
        }

        private void OnActiveContentChanged()
        {
            Event.Raise(ActiveContentChanged, this);
        }

        public void Dispose()
        {
            if (manager != null)
            {
                // A new delegate for the same method and target still removes the earlier
                // subscription, since delegates compare by target and method.
                manager.LayoutChanging -= new EventHandler(OnLayoutChanging);
                manager.LayoutChanged -= new EventHandler(OnLayoutChanged);
            }

            if (layout != null)
            {
                layout.PropertyChanged -= OnLayoutPropertyChanged;
            }
        }
    }
}
