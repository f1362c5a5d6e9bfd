/*
 * Shows the activation wizard at startup unless the product is licensed with more than DaysLeft
 * days to go. Validate asks a fresh Checker for the state and, if needed, builds a root work item
 * whose Configurator registers the controller, four screens, their resources and one shared
 * checker, then runs it on the UI thread.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Activation.Controllers;
using ALVATRO.Workbench.Activation.Screens.Activate;
using ALVATRO.Workbench.Activation.Screens.Remaining;
using ALVATRO.Workbench.Activation.Screens.Request;
using ALVATRO.Workbench.Activation.Screens.Wizard;

namespace ALVATRO.Workbench.Activation
{
    public static class Trial
    {
        /// <summary>
        /// A licence with this many whole days or fewer left still brings up the wizard.
        /// </summary>
        internal const int DaysLeft = 30;

        /// <summary>
        /// Calls to this method are left out of any build that does not define TRIAL.
        /// </summary>
        [Conditional("TRIAL")]
        public static void Validate()
        {
            if (!VerifyActive())
            {
                Application application = Application.Current;

                // Without a WPF application there is nothing to host the wizard, so nothing is
                // shown.
                if (application != null)
                {
                    if (application.CheckAccess())
                    {
                        ExecuteWizard();
                    }
                    else
                    {
                        // Invoke blocks until the wizard has run on the dispatcher thread that
                        // owns the application.
                        application.Dispatcher.Invoke(new Action(ExecuteWizard));
                    }
                }
            }
        }

        private static bool VerifyActive()
        {
            Checker checker = new Checker();
            TimeSpan remaining;

            // Example: 45 days left passes, while 30 or 20 shows the wizard; a non-expiring
            // licence gives TimeSpan.MaxValue and passes.
            return checker.Check(out remaining) == TrialState.Ok && remaining.Days > Trial.DaysLeft;
        }

        private static void ExecuteWizard()
        {
            WorkItem root = WorkItemFactory.CreateRoot<Configurator>(ServiceProvider.GetService<IUnityContainer>(), AppDomain.CurrentDomain.BaseDirectory);
            root.Run();
        }

        #region Auxiliary Types

        class Configurator : WorkItemConfigurator
        {
            protected override string ConfigFileName
            {
                get
                {
                    // Only the name of the running application's config file, without its folder.
                    return Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                }
            }

            protected override void ConfigureContainer(IUnityContainer container)
            {
                // Singletons, so every screen shares one controller and one resource
                // configuration.
                container.RegisterSingleton<IWorkItemController, ActivationController>();
                container.RegisterSingleton<IResourceConfiguration, ResourceConfiguration>();

                container.RegisterType<object, WizardView>("WizardView");
                // Each view is registered as object under its own name and injected into its view
                // model's View property.
                container.RegisterType<WizardViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("WizardView")));

                container.RegisterType<object, RemainingView>("RemainingView");
                container.RegisterType<RemainingViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("RemainingView")));

                container.RegisterType<object, ActivateView>("ActivateView");
                container.RegisterType<ActivateViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("ActivateView")));

                container.RegisterType<object, RequestView>("RequestView");
                container.RegisterType<RequestViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("RequestView")));

                // One checker per container, so the waiting flag set by SaveActivationKey is still
                // seen by later Check calls.
                container.RegisterSingleton<IChecker, Checker>();
            }
        }

        class ResourceConfiguration : IResourceConfiguration
        {
            public IEnumerable<ResourceMapping> CreateResourceMappings()
            {
                // Each mapping ties a resource key to one screen's resource class: remaining,
                // activate and request.
                yield return new ResourceMapping("http://zallanex-electric.com/2013/activation/remaining", new ResourceManagerAdapter(typeof(RemainingResources)));
                yield return new ResourceMapping("http://zallanex-electric.com/2013/activation/activate", new ResourceManagerAdapter(typeof(ActivateResources)));
                yield return new ResourceMapping("http://zallanex-electric.com/2013/activation/request", new ResourceManagerAdapter(typeof(RequestResources)));
            }
        }

        #endregion
    }
}
