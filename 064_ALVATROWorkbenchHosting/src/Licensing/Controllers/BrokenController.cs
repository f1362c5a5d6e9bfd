/*
 * Shows a dialog when the license is broken and lets the user retry a checkout or quit the
 * process. Execute registers an extension catalog, then resolves BrokenViewModel with this
 * controller and shows it on the UI thread. Check runs LicenseManager.Checkout on a background
 * delegate. On success, OnCheckout clears the exit flag, closes the dialog and disposes the work
 * item. Exit ends the process only while that flag is still set.
 */
using System;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Broken;
using Microsoft.Practices.Unity;

namespace ALVATRO.Workbench.Hosting.Licensing.Controllers
{
    public class BrokenController : Controller, IWorkItemController, IBrokenController
    {

        public BrokenController(IDialogManager dialog, IExtensibilityManager extensibility, WorkItem workItem) : base(workItem) {
            Requires.NotNull(dialog, "dialog");
            Requires.NotNull(extensibility, "extensibility");
            this.dialog = dialog;
            this.extensibility = extensibility;
        }

        public override void Execute() {
            Configure();
            Start();
        }

        private void Configure() {
            catalog = new ExtensionCatalog(
                new ExtensionDefinition("http://zallanex-electric.com/presentation/localization",
                                        () => WorkItem.GetInstance<IResourceProvider>())
                                        );
            extensibility.Register(catalog);
        }

        private void Start() {
            // With<IBrokenController>(this) supplies this controller for the view model's
            // IBrokenController constructor parameter.
            broken = WorkItem.With<IBrokenController>(this).GetInstance<BrokenViewModel>();
            StartPopup();
        }

        /// <summary>
        /// When called off the UI thread, BeginInvoke re-posts this method so the dialog is shown
        /// on the dispatcher thread.
        /// </summary>
        private void StartPopup() {
            if (UIDispatcher.Current.CheckAccess()) {
                dialog.Show(broken, true, true);
                return;
            }
            UIDispatcher.Current.BeginInvoke(new Action(StartPopup));
        }

        /// <summary>
        /// The blocking Invoke closes the dialog before OnCheckout goes on to dispose the work
        /// item.
        /// </summary>
        private void ClosePopup() {
            if (UIDispatcher.Current.CheckAccess()) {
                dialog.Close(broken);
                return;
            }
            UIDispatcher.Current.Invoke(new Action(ClosePopup));
        }

        /// <summary>
        /// After a successful checkout exit is false, so closing the dialog no longer ends the
        /// process.
        /// </summary>
        public void Exit() {
            if (exit)
            {
                Environment.Exit(-1);
            }
        }


        public void Check()
        {
            broken.Enabled = false;
            // The delegate is passed as the async state so OnCheckout can call EndInvoke on that
            // same instance.
            Func<bool> action = LicenseManager.Checkout;
            action.BeginInvoke(OnCheckout, action);
            CursorHelper.SetWait();
        }

        /// <summary>
        /// A false result re-enables the view so the user can retry the checkout.
        /// </summary>
        private void OnCheckout(IAsyncResult result) {
            CursorHelper.Reset();
            Func<bool> action = result.AsyncState as Func<bool>;
            if (action != null && action.EndInvoke(result))
            {
                exit = false;
                ClosePopup();
                WorkItem.Dispose();
                return;
            }
            broken.Enabled = true;
        }

        public bool CanDispose() {
            return true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                broken = null;
                if (catalog != null) {
                    extensibility.Unregister(catalog);
                    catalog.Dispose();
                    catalog = null;
                }
            }
        }

        /// <summary>
        /// Volatile because OnCheckout writes it on the callback thread while Exit reads it from
        /// command handlers.
        /// </summary>
        private volatile bool exit = true;
        private readonly IDialogManager dialog;
        private readonly IExtensibilityManager extensibility;
        private ExtensionCatalog catalog;
        private BrokenViewModel broken;
    }
}
