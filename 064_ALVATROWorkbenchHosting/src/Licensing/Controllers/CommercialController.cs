/*
 * Runs the commercial licensing dialog. It registers a localization extension, fills a
 * CommercialViewModel from the current checkout, and keeps reshowing the dialog on the UI thread
 * until the view model raises Closed. The view model calls back through ICommercialController.
 * Check retries the checkout on a worker delegate, and OnCheckout either closes the dialog and
 * disposes the work item or refreshes the trial, status and days shown. Activate launches the
 * license manager and reruns Check when it reports back. When the loop ends, the process is
 * terminated if the last checkout is a NoCheckout.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using System.Threading;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.Workbench.Hosting.Licensing.Controllers
{
    public class CommercialController : Controller, IWorkItemController, ICommercialController
    {
        /// <summary>
        /// Replaced by every completed checkout. A NoCheckout instance here marks a failed
        /// checkout, not a license.
        /// </summary>
        private ICheckout checkout;
        private readonly CommercialDialogsEventArgs args;

        private readonly IDialogManager dialog;
        private readonly IExtensibilityManager extensibility;

        private ExtensionCatalog catalog;
        private CommercialViewModel commercial;

        /// <summary>
        /// True only for a real checkout that reports a trial license. Null and NoCheckout both
        /// give false.
        /// </summary>
        private bool Trial => (this.checkout != null) && !(this.checkout is NoCheckout) && this.checkout.IsTrialLicense;
        /// <summary>
        /// None when there is no checkout, the recorded failure status for a NoCheckout, and
        /// NoLicense for any other checkout.
        /// </summary>
        private CheckoutResult CheckoutStatus => (this.checkout == null) ? CheckoutResult.None : ((this.checkout is NoCheckout) ? (this.checkout as NoCheckout).Status : CheckoutResult.NoLicense);
        /// <summary>
        /// Days left until expiry, or 0 when there is no real checkout.
        /// </summary>
        private uint Days => ((this.checkout == null) || (this.checkout is NoCheckout)) ? 0 : this.checkout.ExpirationInDays;

        /// <summary>
        /// Written from callback and UI threads and read by the Start loop, hence volatile. Cleared
        /// by Closed and by ClosePopup, unless it is asked to keep looping.
        /// </summary>
        private volatile bool loop = true;
        /// <summary>
        /// When true at the end of Start, Exit ends the process.
        /// </summary>
        private volatile bool exit;

        public CommercialController(ICheckout checkout, EventArgs args, IDialogManager dialog, IExtensibilityManager extensibility, WorkItem workItem) : base(workItem)
        {
            Requires.NotNull(dialog, "dialog");
            Requires.NotNull(extensibility, "extensibility");

            this.checkout = checkout;
            this.args = (CommercialDialogsEventArgs)args;
            this.dialog = dialog;
            this.extensibility = extensibility;

            // Starting from a failed checkout means closing the dialog without a later successful
            // checkout ends the process.
            this.exit = this.checkout is NoCheckout;
        }

        public override void Execute()
        {
            this.Configure();
            this.Start();
        }

        private void Configure()
        {
            // The resource provider is resolved from the work item through the lambda, not when
            // the catalog is built.
            this.catalog = new ExtensionCatalog(new IExtensionDefinition[]
            {
                new ExtensionDefinition("http://zallanex-electric.com/presentation/localization", () => base.WorkItem.GetInstance<IResourceProvider>())
            });

            // Undone in Dispose, which unregisters and disposes this catalog.
            this.extensibility.Register(this.catalog);
        }


        private void Start()
        {
            // Registers this controller as ICommercialController before resolving the view model,
            // so the view model can call Check, Continue and Activate.
            this.commercial = base.WorkItem.With<ICommercialController>(this).GetInstance<CommercialViewModel>();
            this.commercial.Closed += this.OnCommercialClosed;
            this.commercial.Trial = this.Trial;
            this.commercial.CheckoutStatus = this.CheckoutStatus;
            this.commercial.Days = this.Days;
            // Prefers the display name, then the raw feature name, then an empty string. Without
            // args the feature stays null.
            this.commercial.Feature = this.args != null ? this.args.FeatureDisplayName ?? this.args.Feature ?? string.Empty : null;

            // StartPopup is called again each time it returns while loop is still true. For
            // example, ClosePopup(true) in Activate closes the dialog but leaves loop set, so the
            // dialog reappears.
            while (this.loop)
            {
                this.StartPopup();
            }

            this.Exit();
        }

        private void OnCommercialClosed(object sender, EventArgs e)
        {
            this.loop = false;
        }

        private void StartPopup()
        {
            // Show must run on the UI thread, so off-thread calls re-enter this method through a
            // blocking Invoke.
            if (UIDispatcher.Current.CheckAccess())
            {
                this.dialog.Show(this.commercial, true, true);
            }
            else
            {
               UIDispatcher.Current.Invoke(new Action(StartPopup));
            }
        }

        private void ClosePopup(bool loop = false)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                this.dialog.Close(this.commercial);
                // Set only after the dialog is closed. The default false ends the Start loop, and
                // true makes it show the dialog again.
                this.loop = loop;
            }
            else
            {
                UIDispatcher.Current.Invoke(new Action(() =>
                {
                    this.ClosePopup(loop);
                }));
            }
        }

        public void Exit()
        {
            if (this.exit)
            {
                Environment.Exit(-1);
            }
        }

        public void Check()
        {
            // Enabled doubles as a busy flag: a second Check while a checkout is running is
            // ignored until OnCheckout sets it back.
            if (this.commercial.Enabled)
            {
                this.commercial.Enabled = false;
                Func<ICheckout> func = this.Checkout;
                
                // The delegate is passed as the async state so that OnCheckout can recover it and
                // call EndInvoke for the result.
                func.BeginInvoke(this.OnCheckout, func);
                CursorHelper.SetWait();
            }
        }

        private ICheckout Checkout()
        {
            // With feature arguments, the feature and version are checked out. Without them, a
            // general license checkout runs, and a failure is wrapped in a NoCheckout that keeps
            // the failure status for CheckoutStatus.
            if (this.args != null)
            {
                if (this.checkout != null)
                {
                    this.checkout.Dispose();
                }
                ICheckout result;
                License.Checkout(this.args.Feature, this.args.Version, out result);
                return result;
            }
            else
            {
                this.checkout.Dispose();

                if (LicenseManager.Checkout(out var checkout, out var result))
                {
                    return checkout;
                }
                else
                {
                    return new NoCheckout(result);
                }
            }
        }

        private void OnCheckout(IAsyncResult result)
        {
            CursorHelper.Reset();
            if (result.AsyncState is Func<ICheckout> func)
            {
                this.checkout = func.EndInvoke(result);
                // Recomputed so that closing the dialog after a successful retry no longer ends
                // the process.
                this.exit = this.checkout is NoCheckout;

                if (this.args != null)
                {
                    // Hands the result back to the caller through the event args. Any non-null,
                    // non-trial checkout closes the dialog at once.
                    this.args.Checkout = this.checkout;
                    if (this.checkout != null && !this.Trial)
                    {
                        this.ClosePopup();
                        base.WorkItem.Dispose();
                        return;
                    }
                }
                else if (!this.exit && !this.Trial)
                {
                    this.ClosePopup();
                    base.WorkItem.Dispose();
                    return;
                }
                
                this.commercial.Trial = this.Trial;
                this.commercial.CheckoutStatus = this.CheckoutStatus;
                this.commercial.Days = this.Days;
            }

            // Reached when the dialog stays open, and also when the async state is not the
            // expected delegate, so the view model is always re-enabled.
            this.commercial.Enabled = true;
        }

        public void Continue()
        {
            this.ClosePopup();
            base.WorkItem.Dispose();
        }

        public void Activate()
        {
            // Stays disabled until OnActivated runs after the license manager reports back.
            this.commercial.CanActivate = false;

            if (this.args != null)
            {
                License.LaunchLicenseManager(p =>
                {
                    this.OnActivated();
                }, null);
            }
            else
            {
                using (ManualResetEvent reset = new ManualResetEvent(false))
                {
                    // Cleared before ClosePopup(true) so that closing the dialog while the license
                    // manager runs cannot trigger Exit. It is restored from the checkout once the
                    // wait ends.
                    this.exit = false;

                    this.ClosePopup(true);

                    License.LaunchLicenseManager(p =>
                    {
                        this.OnActivated(reset);
                    }, string.Empty);
                    
                    // Blocks the calling thread until the license manager callback signals the
                    // event.
                    reset.WaitOne();
                    this.exit = this.checkout is NoCheckout;
                }
            }
        }

        private void OnActivated(ManualResetEvent reset)
        {
            // Signals the waiting Activate before the UI work is queued, so the wait ends even
            // though the retry runs later.
            reset.Set();
            OnActivated();
        }

        private void OnActivated()
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                this.commercial.CanActivate = true;
                this.Check();
            }
            else
            {
                // Queued with the non-blocking BeginInvoke, so the callback thread does not wait
                // for the UI thread.
                UIDispatcher.Current.BeginInvoke(new Action(this.OnActivated));
            }
        }

        public bool CanDispose()
        {
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check and reset make a second Dispose skip the unregister.
                if (this.catalog != null)
                {
                    this.extensibility.Unregister((ComposablePartCatalog)this.catalog);
                    this.catalog.Dispose();
                    this.catalog = null;
                }
            }
        }
    }
}
