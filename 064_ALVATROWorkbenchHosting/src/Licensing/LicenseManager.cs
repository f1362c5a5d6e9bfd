/*
 * Runs the startup licence flow. Execute picks a path from the configured licence type and checks
 * out a licence. Depending on the result it opens the free, commercial, changed or broken licence
 * screen as a root work item. Each screen gets its own child Unity container holding the checkout
 * (and, for the commercial screen, its event args), set up by one of the nested configurator
 * classes. Screens opened at startup run between the caller's suspend and resume actions. A
 * persisted launch counter spaces out the optional-registration prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Parameters.Contexts;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Hosting.Licensing.Controllers;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Broken;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Commercial;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Connected;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Connecting;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Free;
using ALVATRO.Workbench.Hosting.Licensing.Screens.SecurityNegotiation;

namespace ALVATRO.Workbench.Hosting.Licensing
{
	internal static class LicenseManager
	{
		/// <summary>
		/// Cached launch count. It is null until Launch is first read, so the stored counter is
		/// incremented at most once per process.
		/// </summary>
		private static int? launch;
		internal const string LaunchParameter = "http://zallanex-electric.com/parameters/workbench/licensing/launch";

		internal static int Launch
		{
			get
			{
				// Double-checked locking: the outer test skips the lock once the value is cached,
				// and the inner test stops a thread that waited on the lock from incrementing
				// again.
				if (!launch.HasValue)
					lock (typeof(LicenseManager))
						if (!launch.HasValue)
						{
							var parametersService = ServiceProvider.GetService<IParametersService>();

							var value = parametersService.GetValue<int>(LaunchParameter);

							// A negative stored value is kept as is and never written back, so
							// Launch stays negative and the every-fifth-launch prompt in Checkout
							// never fires. Example: a stored 4 becomes 5 and is persisted, and
							// since 5 % 5 == 0 the free screen is shown.
							if (value >= 0)
							{
								value++;
								parametersService.SetValue(LaunchParameter, value);
							}

							launch = value;
						}

				return launch.Value;
			}
		}

		// ReSharper disable once FlagArgument
		internal static void Execute(Action suspend, Action resume)
		{
			// Subscribed before the checkout so that commercial-dialog requests raised through
			// LicenseSetting later open the commercial screen with that event's checkout and args.
			LicenseSetting.CommercialDialogs += OnCommercialDialogs;

			switch (LicenseSetting.LicenseType)
			{
				case LicenseType.Free:
				case LicenseType.Commercial:
					Checkout(suspend, resume);
					break;

				case LicenseType.None:
					break;

				// Any licence type other than Free, Commercial or None is rejected rather than
				// ignored.
				default:
					throw ExceptionBuilder.NotSupported();
			}
		}

		// ReSharper disable once FlagArgument
		private static void Checkout(Action suspend, Action resume)
		{
			// OnLicenseChanged is passed to the checkout as a callback. On success checkout is
			// set; on failure, status and the optional error caption and message describe the
			// outcome.
			if (ToolPattern.Licensing.License.CheckoutStartup(out var checkout, OnLicenseChanged, out var status, out var errorCaption, out var ErrorMessage))
			{
				// A free trial opens the free screen, and a free non-trial needs nothing. A
				// commercial trial opens the commercial screen with null args. A full commercial
				// licence shows nothing now but opens the broken screen if the checkout later
				// raises Broken.
				if (checkout.IsFreeLicense && checkout.IsTrialLicense)
					using (new SuspendResume(suspend, resume))
						DialogFree(checkout);
				else if (checkout.IsFreeLicense)
					return;
				else if (checkout.IsTrialLicense)
					using (new SuspendResume(suspend, resume))
						DialogCommercial(checkout, null);
				else
					checkout.Broken += OnCheckoutBroken;
			}
			else
			{
				// The error box appears only when both caption and message are non-empty, and the
				// screens below still open after it.
				if (!string.IsNullOrEmpty(errorCaption) && !string.IsNullOrEmpty(ErrorMessage))
					ServiceProvider.GetService<IMessageDialog>().ShowDialog(ErrorMessage, errorCaption);

				// On failure a NoCheckout carrying the failure status is passed to the screen. A
				// commercial install always gets the commercial screen. Otherwise, with optional
				// registration, only launches whose count is a non-negative multiple of five show
				// the free screen, and without it the free screen shows every time. Each else
				// binds to the nearest if, as indented, and Launch is read here only when
				// OptionalRegistration is set.
				if (ToolPattern.Licensing.License.LicenseType == LicenseType.Commercial)
					using (new SuspendResume(suspend, resume))
						DialogCommercial(new NoCheckout(status), null);
				else
					if (LicenseSetting.OptionalRegistration)
					if (Launch >= 0 && Launch % 5 == 0)
						using (new SuspendResume(suspend, resume))
							DialogFree(new NoCheckout(status));
					else
						return;
				else
					using (new SuspendResume(suspend, resume))
						DialogFree(new NoCheckout(status));
			}
		}

		// ReSharper disable once FlagArgument
		private static void OnCommercialDialogs(object sender, CommercialDialogsEventArgs e) => DialogCommercial(e.Checkout, e);

		/// <summary>
		/// Runs the changed-licence work item from the checkout's callback, with no suspend/resume
		/// bracketing.
		/// </summary>
		private static void OnLicenseChanged() => WorkItemFactory.CreateRoot<ChangedConfig>(ServiceProvider.GetService<IUnityContainer>(), AppDomain.CurrentDomain.BaseDirectory).Run();

		private static void OnCheckoutBroken(object sender, EventArgs e) => WorkItemFactory.CreateRoot<BrokenConfig>(ServiceProvider.GetService<IUnityContainer>(), AppDomain.CurrentDomain.BaseDirectory).Run();

		// ReSharper disable once FlagArgument
		// ReSharper disable once UnusedMethodReturnValue.Global
		internal static bool Checkout(out ICheckout checkout, out CheckoutResult status)
		{
			// Same checkout as the startup path but with no screens. Success returns true for
			// every licence kind, and only non-free, non-trial licences get the broken-screen
			// handler.
			if (ToolPattern.Licensing.License.CheckoutStartup(out checkout, OnLicenseChanged, out status, out var errorCaption, out var ErrorMessage))
			{
				if (checkout.IsFreeLicense || checkout.IsTrialLicense)
					return true;

				checkout.Broken += OnCheckoutBroken;
				return true;
			}

			if (!string.IsNullOrEmpty(errorCaption) && !string.IsNullOrEmpty(ErrorMessage))
				ServiceProvider.GetService<IMessageDialog>().ShowDialog(ErrorMessage, errorCaption);

			return false;
		}

		/// <summary>
		/// Discards both outputs, for callers that only need to know whether checkout succeeded.
		/// </summary>
		internal static bool Checkout() => Checkout(out var _, out var _);

		// ReSharper disable once UnusedMethodReturnValue.Global
		// ReSharper disable once UnusedMember.Global
		internal static bool ActivateStartup(string email, out ICheckout checkout, out string errorCaption, out string errorMessage)
		{
			return ToolPattern.Licensing.License.ActivateStartup(email, out checkout, out errorCaption, out errorMessage);
		}

		private static void DialogFree(ICheckout checkout)
		{
			// The child container scopes the ICheckout registration to this screen and leaves the
			// parent container unchanged. The factory returns the captured instance on each
			// resolve.
			var child = ServiceProvider.GetService<IUnityContainer>().CreateChildContainer().RegisterType<ICheckout>(() => checkout);
			// The work item is disposed as soon as Run returns.
			using (var config = WorkItemFactory.CreateRoot<FreeConfig>(child, AppDomain.CurrentDomain.BaseDirectory))
				config.Run();
		}

		private static void DialogCommercial(ICheckout checkout, EventArgs args)
		{
			// args is null when opened from Checkout and is the CommercialDialogsEventArgs when
			// opened from OnCommercialDialogs. Its registered type is inferred as EventArgs.
			var child = ServiceProvider.GetService<IUnityContainer>().CreateChildContainer().RegisterType<ICheckout>(() => checkout).RegisterType(() => args);
			using (var work = WorkItemFactory.CreateRoot<CommercialConfig>(child, AppDomain.CurrentDomain.BaseDirectory))
				work.Run();
		}

		/// <summary>
		/// Brackets a screen: suspend runs in the constructor and resume in Dispose. Inside a using
		/// block, resume still runs if the screen throws.
		/// </summary>
		private class SuspendResume : IDisposable
		{
			private readonly Action resume;

			internal SuspendResume(Action suspend, Action resume)
			{
				this.resume = resume;
				suspend();
			}

			public void Dispose() => resume();
		}

		private class ChangedConfig : WorkItemConfigurator
		{
			/// <summary>
			/// Uses only the file name of the current app domain's configuration file, with its
			/// directory removed.
			/// </summary>
			protected override string ConfigFileName => Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

			protected override void ConfigureContainer(IUnityContainer container)
			{
				// Registers only a controller and resources; no view or view model is registered
				// for this screen here.
				container.RegisterSingleton<IWorkItemController, ChangedController>()
						 .RegisterSingleton<IResourceConfiguration, Resources>();
			}

			private class Resources : IResourceConfiguration
			{
				public IEnumerable<ResourceMapping> CreateResourceMappings()
				{
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/changed", new ResourceManagerAdapter(typeof(Dialogs)));
				}
			}
		}

		private class BrokenConfig : WorkItemConfigurator
		{
			protected override string ConfigFileName => Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

			protected override void ConfigureContainer(IUnityContainer container)
			{
				// Each view is registered under a name and injected into its view model's View
				// property, so resolving the view model also builds its view.
				container.RegisterSingleton<IWorkItemController, BrokenController>()
						 .RegisterSingleton<IResourceConfiguration, Resources>()
						 .RegisterType<object, BrokenView>("BrokenView")
						 .RegisterType<BrokenViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("BrokenView")));
			}

			private class Resources : IResourceConfiguration
			{
				public IEnumerable<ResourceMapping> CreateResourceMappings()
				{
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/broken", new ResourceManagerAdapter(typeof(BrokenResources)));
				}
			}
		}

		private class FreeConfig : WorkItemConfigurator
		{
			protected override string ConfigFileName => Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

			protected override void ConfigureContainer(IUnityContainer container)
			{
				// Registers four screens: free, connected, connecting and security negotiation.
				// Each view is paired with its view model by name, as in BrokenConfig.
				container.RegisterSingleton<IWorkItemController, FreeController>()
						 .RegisterSingleton<IResourceConfiguration, Resources>()
						 .RegisterType<object, FreeView>("FreeView")
						 .RegisterType<FreeViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("FreeView")))
						 .RegisterType<object, ConnectedView>("ConnectedView")
						 .RegisterType<ConnectedViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("ConnectedView")))
						 .RegisterType<object, ConnectingView>("ConnectingView")
						 .RegisterType<ConnectingViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("ConnectingView")))
						 .RegisterType<object, SecurityNegotiationView>("SecurityNegotiationView")
						 .RegisterType<SecurityNegotiationViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("SecurityNegotiationView")));
			}

			private class Resources : IResourceConfiguration
			{
				public IEnumerable<ResourceMapping> CreateResourceMappings()
				{
					// One mapping per screen, each pointing at that screen's resource class.
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/free", new ResourceManagerAdapter(typeof(FreeResources)));
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/connected", new ResourceManagerAdapter(typeof(ConnectedResources)));
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/connecting", new ResourceManagerAdapter(typeof(ConnectingResources)));
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/securitynegotiation", new ResourceManagerAdapter(typeof(SecurityNegotiationResources)));
				}
			}
		}

		private class CommercialConfig : WorkItemConfigurator
		{
			protected override string ConfigFileName => Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

			protected override void ConfigureContainer(IUnityContainer container)
			{
				container.RegisterSingleton<IWorkItemController, CommercialController>()
						 .RegisterSingleton<IResourceConfiguration, Resources>()
						 .RegisterType<object, CommercialView>("CommercialView")
						 .RegisterType<CommercialViewModel>(new InjectionProperty("View", new ResolvedParameter<object>("CommercialView")));
			}

			private class Resources : IResourceConfiguration
			{
				public IEnumerable<ResourceMapping> CreateResourceMappings()
				{
					yield return new ResourceMapping("http://zallanex-electric.com/2014/licensing/commercial", new ResourceManagerAdapter(typeof(CommercialResources)));
				}
			}
		}
	}
}
