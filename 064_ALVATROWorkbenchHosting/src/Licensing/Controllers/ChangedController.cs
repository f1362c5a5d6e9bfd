/*
 * Tells the user the license has changed and shuts the process down five minutes later. Execute
 * registers an extension catalog. Start then shows the first localized message on the UI thread
 * and arms a one-shot timer. When the timer fires, Exit shows the second message and calls
 * Environment.Exit(-1). Start and Exit both re-post themselves through the dispatcher when called
 * off the UI thread, and Dispose unregisters and disposes the catalog.
 */
using System;
using System.Threading;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.WorkItems;
using Microsoft.Practices.Unity;

namespace ALVATRO.Workbench.Hosting.Licensing.Controllers
{
    public class ChangedController : Controller, IWorkItemController
    {
        /// <summary>
        /// Resource set key for the ChangedMessage, ChangedCaption and ChangedTitle strings.
        /// </summary>
        private const string Resources = "http://zallanex-electric.com/2014/licensing/changed";

        public ChangedController(IMessageDialog dialog, ILocalizationProvider localization, IExtensibilityManager extensibility, WorkItem workItem) : base(workItem) {
            Requires.NotNull(dialog, "dialog");
            Requires.NotNull(localization, "localization");
            Requires.NotNull(extensibility, "extensibility");
            this.dialog = dialog;
            this.localization = localization;
            this.extensibility = extensibility;
        }

        public override void Execute() {
            Configure();
            Start();
        }

        /// <summary>
        /// The catalog's single definition resolves IResourceProvider from the work item only when
        /// its factory is called.
        /// </summary>
        private void Configure() {
            catalog = new ExtensionCatalog(
               new ExtensionDefinition("http://zallanex-electric.com/presentation/localization",
                                       () => WorkItem.GetInstance<IResourceProvider>())
               );
            extensibility.Register(catalog);
        }

        private void Start() {
            if (UIDispatcher.Current.CheckAccess()) {
                dialog.ShowDialog(localization.GetLocalizedData(Resources, "ChangedMessage1"),
                                  localization.GetLocalizedData(Resources, "ChangedCaption1"),
                                  localization.GetLocalizedData(Resources, "ChangedTitle"));
                // The infinite period makes the timer fire once, five minutes after the first
                // message is shown.
                timer = new Timer(OnExit, null, TimeSpan.FromMinutes(5), Timeout.InfiniteTimeSpan);
                return;
            }
            UIDispatcher.Current.BeginInvoke(new Action(Start));
        }

        /// <summary>
        /// Timer callbacks arrive on a thread-pool thread, so Exit has to marshal to the UI thread
        /// itself.
        /// </summary>
        private void OnExit(object state) {
            Exit();
        }

        private void Exit() {
            if (UIDispatcher.Current.CheckAccess()) {
                dialog.ShowDialog(localization.GetLocalizedData(Resources, "ChangedMessage2"),
                                  localization.GetLocalizedData(Resources, "ChangedCaption2"),
                                  localization.GetLocalizedData(Resources, "ChangedTitle"));
                // Reached only after ShowDialog returns for the second message.
                Environment.Exit(-1);
                return;
            }
            UIDispatcher.Current.BeginInvoke(new Action(Exit));
        }

        public bool CanDispose() {
            return true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (catalog != null) {
                    extensibility.Unregister(catalog);
                    catalog.Dispose();
                    catalog = null;
                }
            }
        }

        private readonly IMessageDialog dialog;
        private readonly ILocalizationProvider localization;
        private readonly IExtensibilityManager extensibility;
        private ExtensionCatalog catalog;
        /// <summary>
        /// Holding the timer in a field keeps it reachable; an unreferenced System.Threading.Timer
        /// can be collected before it fires.
        /// </summary>
        private static Timer timer;
    }
}
