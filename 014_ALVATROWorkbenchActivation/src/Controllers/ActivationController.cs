/*
 * Runs the trial and activation wizard as one modal dialog whose content switches between the
 * remaining-time, activation-key and key-request screens. Execute registers a localization
 * catalog, builds the wizard and the remaining screen, fills in the trial state, and then blocks
 * in the dialog. From then on, the screens' commands call back into this controller through the
 * interface it hands to each view model. The activation and request view models are built on first
 * use and then kept, so moving between screens keeps what they hold. Closing the wizard disposes
 * the work item, and disposal unregisters the catalog.
 */
using System;
using System.ComponentModel.Composition.Primitives;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Activation.Screens.Activate;
using ALVATRO.Workbench.Activation.Screens.Remaining;
using ALVATRO.Workbench.Activation.Screens.Request;
using ALVATRO.Workbench.Activation.Screens.Wizard;

namespace ALVATRO.Workbench.Activation.Controllers
{
    /// <summary>
    /// Drives the activation wizard: the remaining trial time first, then the activation key, or the request of a
    /// key from the licensing site. The wizard is one modal dialog whose screen changes.
    /// </summary>
    internal class ActivationController : Controller,
                                          IWorkItemController,
                                          IWizardController,
                                          IRemainingController,
                                          IActivateController,
                                          IRequestController
    {
        /// <summary>
        /// Reports the trial state and the time left, stores activation keys, and gives the site
        /// address that Mail opens.
        /// </summary>
        private readonly IChecker checker;
        private readonly IDialogManager dialog;
        private readonly IExtensibilityManager extensibility;

        /// <summary>
        /// Set in Execute and cleared in Dispose; it is null before Execute and after disposal.
        /// </summary>
        private ExtensionCatalog catalog;
        private WizardViewModel wizard;
        private RemainingViewModel remaining;
        /// <summary>
        /// The activate and request view models stay null until their screen is first asked for.
        /// </summary>
        private ActivateViewModel activate;
        private RequestViewModel request;

        public ActivationController(IChecker checker, IDialogManager dialog, IExtensibilityManager extensibility, WorkItem workItem)
            : base(workItem)
        {
            Requires.NotNull(checker, "checker");
            Requires.NotNull(dialog, "dialog");
            Requires.NotNull(extensibility, "extensibility");

            this.checker = checker;
            this.dialog = dialog;
            this.extensibility = extensibility;
        }

        public override void Execute()
        {
            // The screens' texts come from the work item's resources, published before the first screen is built.
            this.catalog = new ExtensionCatalog(new ExtensionDefinition("http://zallanex-electric.com/presentation/localization",
                                                                        () => this.WorkItem.GetInstance<IResourceProvider>()));
            this.extensibility.Register(this.catalog);

            // Each view model is resolved with this controller supplied as its controller
            // interface, which is how its commands reach the methods below.
            this.wizard = this.WorkItem.With<IWizardController>(this).GetInstance<WizardViewModel>();
            this.remaining = this.WorkItem.With<IRemainingController>(this).GetInstance<RemainingViewModel>();
            // The trial state is filled in before the first screen is shown, so the Continue
            // command starts enabled or disabled correctly.
            this.UpdateRemaining();

            this.wizard.Current = this.remaining.View;
            // Modal: returns when the wizard closes.
            this.dialog.Show(this.wizard);
        }

        private void UpdateRemaining()
        {
            TimeSpan left;
            // Any state other than Ok counts as expired, and an expired trial shows zero days
            // whatever time the checker returned. With 12 days and 5 hours left, Days becomes 12.
            // Expired is set first because the next line reads it.
            this.remaining.Expired = this.checker.Check(out left) != TrialState.Ok;
            this.remaining.Days = this.remaining.Expired ? 0 : left.Days;
        }

        public void Activate()
        {
            // Built on the first visit and then reused, so Back from the request screen returns to
            // the same fields and failure flag.
            if (this.activate == null)
            {
                this.activate = this.WorkItem.With<IActivateController>(this).GetInstance<ActivateViewModel>();
            }

            this.wizard.Current = this.activate.View;
        }

        public void Continue()
        {
            // Continue and Canceled both only close the wizard dialog.
            this.dialog.Close(this.wizard);
        }

        public void Canceled()
        {
            this.dialog.Close(this.wizard);
        }

        /// <summary>
        /// The key goes to the licence manager; the wizard closes once the product is licensed, else the activation
        /// screen says the key failed.
        /// </summary>
        public void Activate(string user, string organization, string serial)
        {
            // Cleared first so an earlier failure message goes away while the new key is tried.
            // This reads activate without a null check, so the activation screen must already have
            // been built.
            this.activate.Failed = false;
            // Only the key is stored; the state is then read again to see whether it licensed the
            // product.
            this.checker.SaveActivationKey(serial);

            TimeSpan left;
            if (this.checker.Check(out left) == TrialState.Ok)
            {
                // Refreshes the remaining screen's state before the wizard closes.
                this.UpdateRemaining();
                this.dialog.Close(this.wizard);
            }
            else
            {
                this.activate.Failed = true;
            }
        }

        public void Requested()
        {
            if (this.request == null)
            {
                // Built on first use and kept, like the activation screen.
                this.request = this.WorkItem.With<IRequestController>(this).GetInstance<RequestViewModel>();
            }

            this.wizard.Current = this.request.View;
        }

        public void Back()
        {
            this.Activate();
        }

        public void Mail()
        {
            // Nothing is opened when the checker gives no site; otherwise the address is handed to
            // Process.Start, which opens it with the program the system associates with it.
            string site = this.checker.ReferenceSite;
            if (!string.IsNullOrEmpty(site))
            {
                System.Diagnostics.Process.Start(site);
            }
        }

        /// <summary>
        /// The wizard window has closed: the work item ends.
        /// </summary>
        public void Closed()
        {
            // Ends the work item once the wizard window has closed.
            this.WorkItem.Dispose();
        }

        public bool CanDispose()
        {
            // The controller never refuses disposal.
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Unregisters and releases the catalog only once; a second call, or a call before
            // Execute, finds it null and does nothing.
            if (disposing && this.catalog != null)
            {
                this.extensibility.Unregister((ComposablePartCatalog)this.catalog);
                this.catalog.Dispose();
                this.catalog = null;
            }
        }
    }
}
