/*
 * Keeps the localization provider's culture matched to a personalized culture name. Initialize
 * subscribes to parameter changes and, when a security manager exists, to login and logout. Each
 * of these triggers queues UpdateCultureAsync on the UI dispatcher. It also seeds the
 * default-scope parameter from the install parameter, a numeric culture identifier, when that maps
 * to a supported culture. Dispose removes the same handlers.
 */
using System;
using System.Globalization;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Parameters.Contexts;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Workbench.Hosting
{
   internal class CurrentCultureController : IInitializable, IDisposable
   {
      /// <summary>
      /// Key into the environment's install parameters whose value is parsed as an LCID.
      /// </summary>
      private const string Parameter     = "Language";

      private const string ScopeName     = "Default";
      /// <summary>
      /// Key under which both the parameters service and the personalization service hold the
      /// culture name.
      /// </summary>
      private const string ParameterName = "http://zallanex-electric.com/parameters/workbench/shell/currentculture";

      private readonly IParametersService       parametersService;
      private readonly IPersonalizationService  personalizationService;
      /// <summary>
      /// Optional: the constructor does not check it, so Initialize and Dispose handle its events
      /// only when it is non-null.
      /// </summary>
      private readonly ISecurityManager         securityManager;
      private readonly ILocalizationProvider    localizationProvider;
      private readonly IEnvironment             environment;

      public CurrentCultureController(IParametersService       parametersService,
                                      IPersonalizationService  personalizationService,
                                      ISecurityManager         securityManager,
                                      ILocalizationProvider    localizationProvider,
                                      IEnvironment             environment)
      {
         Requires.NotNull(parametersService, "parametersService");
         Requires.NotNull(personalizationService, "personalizationService");
         Requires.NotNull(localizationProvider, "localizationProvider");
         Requires.NotNull(environment, "environment");

         this.parametersService      = parametersService;
         this.personalizationService = personalizationService;
         this.securityManager        = securityManager;
         this.localizationProvider   = localizationProvider;
         this.environment            = environment;
      }

      public void Initialize()
      {
         this.parametersService.ParameterValueChanged += OnParameterValueChanged;

         if (this.securityManager != null)
         {
            this.securityManager.LoggedIn += OnLoggedIn;
            this.securityManager.LoggedOut += OnLoggedOut;
         }

         // Applies the stored culture before seeding. If the seeding's SetValue raises
         // ParameterValueChanged, the handler subscribed above queues another update.
         UpdateCulture();

         InitializeParameter();
      }
      private void InitializeParameter()
      {
         bool exists;

         // Only the exists flag is used. If the parameter is not defined in the Default scope,
         // nothing is seeded.
         this.parametersService.GetValue<string>(ParameterName, ScopeName, out exists);

         if (!exists)
         {
            return;
         }

         string parameter = this.environment.InstallParams[Parameter];

         int lcid;

         // Missing, empty or non-numeric install values skip seeding; for example, "abc" fails
         // TryParse.
         if ((!string.IsNullOrEmpty(parameter)) && (int.TryParse(parameter, out lcid)))
         {
            try
            {
               // An LCID with no known culture throws CultureNotFoundException, which is logged
               // below and stops the seeding.
               CultureInfo culture = CultureInfo.GetCultureInfo(lcid);

               foreach (CultureInfo supportedCulture in this.localizationProvider.SupportedCultures)
               {
                  // Matches exactly or through the neutral parent: an LCID for en-GB with only en
                  // supported stores "en".
                  if ((supportedCulture.Equals(culture)) || (supportedCulture.Equals(culture.Parent)))
                  {
                     // The first match in SupportedCultures order wins.
                     this.parametersService.SetValue<string>(ParameterName, ScopeName, supportedCulture.Name);

                     break;
                  }
               }
            }
            catch (CultureNotFoundException ex)
            {
               Logger.Error((uint)LogCategory.Localization, Messages.CultureNotFound, string.Empty, ex);
            }
         }
      }

      private void OnLoggedIn(object sender, EventArgs e)
      {
         UpdateCulture();
      }
      private void OnLoggedOut(object sender, EventArgs e)
      {
         UpdateCulture();
      }

      private void UpdateCulture()
      {
         // Queued, so the culture changes on the UI thread and event handlers return without
         // waiting for it.
         UIDispatcher.Current.InvokeAsync(UpdateCultureAsync);
      }
      private void UpdateCultureAsync()
      {
         string startupCulture = this.personalizationService.GetValue<string>(ParameterName);

         // A null or empty personalized value leaves the current culture unchanged.
         if (!string.IsNullOrEmpty(startupCulture))
         {
            CultureInfo culture = CultureInfo.GetCultureInfo(startupCulture);

            this.localizationProvider.Culture = culture;
         }
      }

      private void OnParameterValueChanged(object sender, ALVATRO.ToolPattern.Parameters.ParameterValueChangedEventArgs e)
      {
         // Changes to any other parameter are ignored.
         if (e.ParameterName == ParameterName)
         {
            UpdateCulture();
         }
      }

      public void Dispose()
      {
         this.parametersService.ParameterValueChanged -= OnParameterValueChanged;

         if (this.securityManager != null)
         {
            this.securityManager.LoggedIn -= OnLoggedIn;
            this.securityManager.LoggedOut -= OnLoggedOut;
         }
      }
   }
}
