/*
 * Serves as the WPF application base. On startup it builds a root container, registers the
 * Application and its Dispatcher, and runs a bootstrapper supplied by the subclass before base
 * startup. Unhandled exceptions in the app domain are logged as fatal. IServiceProvider lookups
 * are forwarded to the current service locator.
 */
using System;
using System.Resources;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Threading;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Unity;

namespace ALVATRO.Workbench.Hosting
{
   [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001", Justification = "Used by desing non-disposable.")]
   public abstract class WorkbenchApplication : Application, IServiceProvider
   {
      [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
      protected WorkbenchApplication()
      {
         AppDomain.CurrentDomain.UnhandledException += OnDefaultAppDomainUnhandledException;
      }

      private void OnDefaultAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs args)
      {
         Exception exception = (Exception) args.ExceptionObject;

         Logger.Fatal(LogConstants.LogSource, 0u, Messages.UnhandledException, string.Empty, exception);
      }

      protected abstract IBootstrapper ProvideBootstrapper(IUnityContainer container);

      object IServiceProvider.GetService(Type serviceType)
      {
         return ServiceLocator.Current.GetService(serviceType); 
      }

      protected override void OnStartup(StartupEventArgs e)
      {
         IUnityContainer container = new DependencyContainer();

         // These instances let startup services take the Application and its Dispatcher as
         // dependencies, such as the ResourcesManager registration.
         container.RegisterInstance(Current);
         container.RegisterInstance(Current.Dispatcher);

         // With Bootstrapper, Run returns after the splash screen is shown and initialization is
         // queued on another thread, so base.OnStartup runs before the shell loads.
         ProvideBootstrapper(container).Run();

         base.OnStartup(e);
      }
   }
}
