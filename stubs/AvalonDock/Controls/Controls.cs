// Stand-in for Xceed AvalonDock (outside WPF docking library), written for this project:
// the controls the parts reference: floating window controls, the anchor control of an
// auto-hidden anchorable, the overlay window, and the layout item of a content.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    public abstract class LayoutFloatingWindowControl : Window
    {
        private bool closingInternally;
        private bool closing;

        protected LayoutFloatingWindowControl(ILayoutElement model)
        {
            Model = model;
            ShowInTaskbar = false;
        }

        public ILayoutElement Model { get; }

        /// <summary>Closes the window without touching the layout (the layout already let it go).</summary>
        internal void CloseInternal()
        {
            // Already closing (the user closed it and the layout dropped it on the way).
            if (closing)
                return;
            closingInternally = true;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            closing = true;
            base.OnClosing(e);
            if (!e.Cancel && !closingInternally)
                e.Cancel = !CloseContents();
            if (e.Cancel)
                closing = false;
        }

        /// <summary>Closes the contents of the window; false when some content stays.</summary>
        protected abstract bool CloseContents();
    }

    /// <summary>A window showing the selected content of a floating anchorable window.</summary>
    public class LayoutAnchorableFloatingWindowControl : LayoutFloatingWindowControl
    {
        private readonly LayoutAnchorableFloatingWindow model;

        internal LayoutAnchorableFloatingWindowControl(LayoutAnchorableFloatingWindow model)
            : base(model)
        {
            this.model = model;
            var first = model.Descendents().OfType<LayoutAnchorable>().FirstOrDefault();
            if (first != null)
            {
                if (first.FloatingWidth > 0) Width = first.FloatingWidth;
                if (first.FloatingHeight > 0) Height = first.FloatingHeight;
                if (first.FloatingWidth > 0 || first.FloatingHeight > 0)
                {
                    WindowStartupLocation = WindowStartupLocation.Manual;
                    Left = first.FloatingLeft;
                    Top = first.FloatingTop;
                }
                else
                {
                    SizeToContent = SizeToContent.WidthAndHeight;
                }
                SetBinding(TitleProperty, new Binding(nameof(LayoutContent.Title)) { Source = first });
                Content = new ContentPresenter { Content = null };
                ((ContentPresenter)Content).SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(LayoutContent.Content)) { Source = first });
            }
        }

        protected override bool CloseContents()
        {
            foreach (var anchorable in model.Descendents().OfType<LayoutAnchorable>().ToArray())
                anchorable.Close();
            // The window stays while some content refused to close; otherwise the layout drops it.
            if (model.Descendents().OfType<LayoutAnchorable>().Any(a => a.IsFloating))
                return false;
            model.Parent?.RemoveChild(model);
            return true;
        }
    }

    /// <summary>The tab standing for an auto-hidden anchorable on a side of the layout.</summary>
    public class LayoutAnchorControl : Control
    {
        internal LayoutAnchorControl(LayoutAnchorable model)
        {
            Model = model;
        }

        public ILayoutElement Model { get; }
    }

    /// <summary>The window drawn over the manager while a floating window is dragged.</summary>
    public class OverlayWindow : Window
    {
        internal OverlayWindow()
        {
            ShowInTaskbar = false;
        }
    }

    /// <summary>Stands for one layout content of a manager; its ActivateCommand makes the content active.</summary>
    public class LayoutItem : FrameworkElement
    {
        internal LayoutItem(LayoutContent content)
        {
            LayoutElement = content;
            ActivateCommand = new ActivateContentCommand(content);
        }

        public LayoutContent LayoutElement { get; }

        public object Model
        {
            get { return LayoutElement.Content; }
        }

        public ICommand ActivateCommand { get; }

        private sealed class ActivateContentCommand : ICommand
        {
            private readonly LayoutContent content;

            internal ActivateContentCommand(LayoutContent content)
            {
                this.content = content;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                return content.Root != null;
            }

            public void Execute(object parameter)
            {
                content.IsActive = true;
            }
        }
    }
}
