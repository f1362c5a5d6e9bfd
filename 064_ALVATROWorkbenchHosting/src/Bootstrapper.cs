/*
 * Runs application startup in stages without blocking the UI thread. Initialize runs through the
 * delegate's BeginInvoke, then modules load asynchronously, then the shell controller runs on the
 * dispatcher. Progress is split so that bootstrap covers 0–50 and module loading covers 50–100.
 * Finish is called only when the shell raises Started, and that is when the base class closes the
 * splash screen.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Unity;
using Prism.Regions;
using ALVATRO.Framework.Modularity;
using ALVATRO.Workbench.Hosting.Licensing;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Security;
using ALVATRO.Workbench.Resources;

namespace ALVATRO.Workbench.Hosting
{
   public class Bootstrapper : BootstrapperBase
   {
      private readonly IUnityContainer container;
      protected IUnityContainer Container
      {
         get { return this.container; }
      }

      public Bootstrapper(IUnityContainer container, IBootstrapperContext context)
         : base(context)
      {
         Requires.NotNull(container, "container");

         this.container = container;
      }

      protected override void Process()
      {
         Action initializeAction = Initialize;
         // The delegate is passed as state so OnInitialized can call EndInvoke on the same
         // instance, which rethrows any exception raised in Initialize.
         initializeAction.BeginInvoke(OnInitialized, initializeAction);
      }

      private void Initialize()
      {
         Bootstrap.Run(this.container, ReportProgress1);

         // The license step receives the context's Suspend and Resume, so it can hide the splash
         // window and show it again from this background thread.
         LicenseManager.Execute(this.Context.Suspend, this.Context.Resume);
      }
      private void ReportProgress1(double percentage)
      {
         // Bootstrap progress maps onto the first half: a reported 60 becomes 30.
         this.Context.ReportProgress(0.5 * percentage);
      }
      private void ReportProgress2(double percentage)
      {
         // Module progress maps onto the second half: a reported 60 becomes 80.
         this.Context.ReportProgress(50 + 0.5 * percentage);
      }

      private void OnInitialized(IAsyncResult result)
      {
         ((Action)(result.AsyncState)).EndInvoke(result);

         // Subscribes before LoadShell runs the shell controller, so Finish is attached by the
         // time the shell starts.
         this.container.Resolve<IShell>().Started += OnShellStarted;

         LoadModules();
      }
      private void LoadModules()
      {
         IModuleManager moduleManager = this.container.Resolve<IModuleManager>();

         moduleManager.BeginRun(ReportProgress2, OnModulesLoaded, moduleManager);
      }

      private void OnModulesLoaded(IAsyncResult result)
      {
         ((IModuleManager) (result.AsyncState)).EndRun(result);

         this.Context.ReportProgress(100);

         // This callback runs off the UI thread, so LoadShell is queued on this object's
         // dispatcher at Loaded priority.
         Dispatcher.BeginInvoke((Action)LoadShell, DispatcherPriority.Loaded);
      }
      private void LoadShell()
      {
         this.container.Resolve<IController>(ControllerName.Shell).Execute();
      }
      private void OnShellStarted(object sender, EventArgs e)
      {
         Finish();

         IShell shell = sender as IShell;

         if (shell != null)
         {
            // Detached after the first Started, so a later Started does not report finished again.
            shell.Started -= OnShellStarted;
         }
      }
   }
}
