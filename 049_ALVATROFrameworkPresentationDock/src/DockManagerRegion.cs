/*
 * A Prism single-active region that raises events before views are added, activated or removed.
 * Add raises BeforeViewAdded and then runs the base add through the stored dispatcher at Loaded
 * priority. Activate raises BeforeViewActivated before the base call. Remove raises
 * BeforeViewRemoved only for a ViewModel whose View is a DependencyObject marked by
 * DetachedView.IsDetached, and it removes the view in every case.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Prism.Regions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation.ViewModels;


namespace ALVATRO.Framework.Presentation.Docking
{
    public class DockManagerRegion : SingleActiveRegion
    {
        /// <summary>
        /// Dispatcher that Add marshals the base add onto; the parameterless constructor supplies
        /// UIDispatcher.Current.
        /// </summary>
        private readonly System.Windows.Threading.Dispatcher dispatcher;

        public event EventHandler<EventArgs<object>> BeforeViewAdded;
        public event EventHandler<EventArgs<object>> BeforeViewActivated;
        public event EventHandler<EventArgs<object>> BeforeViewRemoved;

        public DockManagerRegion(System.Windows.Threading.Dispatcher dispatcher)
        {
            Requires.NotNull(dispatcher, "dispatcher");

            this.dispatcher = dispatcher;
        }

        public DockManagerRegion()
            : this(UIDispatcher.Current)
        {
        }

        public override IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            OnBeforeViewAdded(view);

            // Invoke is synchronous, so it returns the base add's region manager after it has run
            // at Loaded priority; the event above has already fired on the calling thread.
            return (IRegionManager)this.dispatcher.Invoke(new Func<object, string, bool, IRegionManager>(base.Add),
                DispatcherPriority.Loaded, new[] { view, viewName, createRegionManagerScope });
        }

        public override void Activate(object view)
        {
            OnBeforeViewActivated(view);

            base.Activate(view);
        }


        public override void Remove(object view)
        {
            ViewModel viewModel = view as ViewModel;

            // Views that are not ViewModels, or are not marked detached, skip the event but still
            // reach the base removal below.
            if (viewModel != null && viewModel.View != null && viewModel.View is System.Windows.DependencyObject)
            {
                if (DetachedView.GetIsDetached(viewModel.View as System.Windows.DependencyObject))
                {
                    OnBeforeViewRemoved(view);
                }
            }

            base.Remove(view);
        }

        private void OnBeforeViewAdded(object view)
        {
            Event.Raise<EventArgs<object>>(BeforeViewAdded, this, new EventArgs<object>(view));
        }

        private void OnBeforeViewActivated(object view)
        {
            Event.Raise<EventArgs<object>>(BeforeViewActivated, this, new EventArgs<object>(view));
        }

        private void OnBeforeViewRemoved(object view)
        {
            Event.Raise<EventArgs<object>>(BeforeViewRemoved, this, new EventArgs<object>(view));
        }
    }
}
