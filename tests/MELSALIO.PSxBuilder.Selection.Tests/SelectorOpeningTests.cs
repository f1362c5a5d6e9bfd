using System.Collections.Generic;
using System.IO;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens;
using MELSALIO.PSxBuilder.Resources;
using Xunit;

namespace MELSALIO.PSxBuilder.Selection.Tests
{
    /// <summary>
    /// Product selection as the profile manager (010) drives it through the product selector's manager (025): the
    /// requests that open the selector on a screen, and the selector's exit notification that ends the session.
    /// The selector's screens listen and answer under Constants.ProductSelector_MODULE_NAME.
    /// </summary>
    public class SelectorOpeningTests
    {
        private readonly MELSALIO.PSxBuilder.Utilities.BuilderEnvironment _environment = MELSALIO.PSxBuilder.Tests.TestBuilderEnvironment.Instance;
        private readonly List<string> _requestedScreens = new List<string>();

        public SelectorOpeningTests()
        {
            // The default profiles folder the profile manager copies from when it starts (no default profile ships).
            Directory.CreateDirectory(Path.Combine(this._environment.ResourcesPath, ProfileManager.PROFILE_DIRECTORY_PATH));
            ProfileManager.Instance.SetProductSelectorManager(ProductSelectorManager.Instance);
            ProductSelectorManager.Instance.CurrentCatalogName = null;
            ProductSelectorManager.Instance.Profile = null;

            // What the selector's screen (ProductSelectorViewModel) listens to.
            ApplicationContext.EventManager.Subscribe(new EventEnabler(new EventPattern(EventType.Action, "GoTo",
                (theEvent, context) => this._requestedScreens.Add(((IScreenChangedEventArgs)theEvent.EventArgs).ScreenName),
                Constants.ProductSelector_MODULE_NAME)));
        }

        [Fact]
        public void NewProfileOfANamedCatalogOpensTheSelectorOnTheProfileEdition()
        {
            IProfile profile = ProfileManager.Instance.Create("PACCatalog", "PACCatalog");

            Assert.Equal(new[] { ProductSelectorViewModel.PROFILE_EDITION_SCREEN }, this._requestedScreens);
            Assert.Same(ProductSelectorManager.Instance.Profile, profile);
            Assert.Equal("PACCatalog", profile.CatalogName);
            Assert.Equal("PACCatalog", profile.CatalogFamily);
            Assert.False(ProfileManager.Instance.IsSelectorClosed);
        }

        [Fact]
        public void NewProfileWithoutCatalogOpensTheSelectorOnTheCatalogSelection()
        {
            IProfile profile = ProfileManager.Instance.Create("PACCatalog");

            Assert.Equal(new[] { ProductSelectorViewModel.CATALOG_SELECTION_SCREEN }, this._requestedScreens);
            Assert.Null(profile);
        }

        [Fact]
        public void SelectorExitNotificationEndsTheSession()
        {
            ProfileManager.Instance.Create("PACCatalog");
            Assert.False(ProfileManager.Instance.IsSelectorClosed);

            // As the selector announces its exit after a cancel (its profile dropped).
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "Navigation",
                new ScreenChangedEventArgs("Exit"), Constants.ProductSelector_MODULE_NAME));

            Assert.True(ProfileManager.Instance.IsSelectorClosed);
        }
    }
}
