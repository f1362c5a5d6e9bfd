/*
 * A Prism region behavior that turns the before-add, before-activate and before-remove events of a
 * DockManagerRegion into one ContextualDisplayMode event with empty arguments. OnAttach throws an
 * invalid-operation exception for any other region type, so the behavior works only on a
 * DockManagerRegion.
 */
using System;

using Prism.Regions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;


namespace ALVATRO.Framework.Presentation.Docking
{
    public class NotifyContextualSwitchRegionBehavior : RegionBehavior
    {
        internal const string BehaviorKey = "NotifyContextualSwitch";

        public event EventHandler ContextualDisplayMode;

        protected override void OnAttach()
        {
            DockManagerRegion dockRegion = Region as DockManagerRegion;

            if (dockRegion == null)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.Error_IncompatibleRegionBehaviorAttaching,
                    NotifyContextualSwitchRegionBehavior.BehaviorKey, Region.GetType().Name);
            }

            dockRegion.BeforeViewActivated += OnDockManagerRegionRequest;
            dockRegion.BeforeViewAdded += OnDockManagerRegionRequest;
            dockRegion.BeforeViewRemoved += OnDockManagerRegionRequest;
        }

        private void OnDockManagerRegionRequest(object sender, EventArgs e)
        {
            OnContextualDisplayMode();
        }

        private void OnContextualDisplayMode()
        {
            // With no subscribers the notification is dropped.
            if (this.ContextualDisplayMode != null)
            {
                this.ContextualDisplayMode(this, EventArgs.Empty);
            }
        }
    }
}
