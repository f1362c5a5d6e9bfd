/*
 * Saves profiles through the ProfileManager singleton and reads them back. A saved profile becomes
 * "<name>.pfl" in a folder named after its catalog, in both the project and the user profile
 * directories. It can then be reloaded from file, listed and found by name. A profile left only in
 * the user folder still appears in the list, and a profile with an empty name is refused. The
 * constructor creates the default profiles folder under ResourcesPath before a test reaches the
 * manager.
 */
using System.IO;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using Xunit;

namespace MELSALIO.PSxBuilder.ProductCatalog.Tests
{
    public class ProfileTests
    {
        private readonly MELSALIO.PSxBuilder.Utilities.BuilderEnvironment _environment = MELSALIO.PSxBuilder.Tests.TestBuilderEnvironment.Instance;

        public ProfileTests()
        {
            // The default profiles folder the program ships beside its resources (no default profile ships), which
            // the profile manager copies into the user's profiles when it starts.
            Directory.CreateDirectory(Path.Combine(this._environment.ResourcesPath, ProfileManager.PROFILE_DIRECTORY_PATH));
        }

        [Fact]
        public void SavedProfileIsFoundAgainInTheProjectAndTheUserFolders()
        {
            var profile = new Profile { Name = "Packaging line", CatalogName = "PACCatalog", CatalogFamily = "PACCatalog" };
            // One package of two BMEP582040; the reload checks that both reference and quantity
            // survive the file.
            profile.AddPackage(new ItemPackage { CatalogName = "PACCatalog", Family = "MXXModule", Reference = "BMEP582040", Quantity = 2 });

            Assert.True(ProfileManager.Instance.Save(profile));

            Assert.True(File.Exists(Path.Combine(ProfileManager.ProjectProfilesDirectoryPath, "PACCatalog", "Packaging line.pfl")));
            Assert.True(File.Exists(Path.Combine(ProfileManager.UserProfilesDirectoryPath, "PACCatalog", "Packaging line.pfl")));

            // Read back from the file, not from the manager's cache.
            IProfile found = ProfileManager.Instance.GetProfile("Packaging line", "PACCatalog", forceLoad: true);
            // With forceLoad the profile is parsed from the file again, so a different object
            // proves the manager's cache was not used.
            Assert.NotSame(profile, found);
            Assert.Equal("PACCatalog", found.CatalogName);
            IItemPackage item = found.Items.Single();
            Assert.Equal("BMEP582040", item.Reference);
            Assert.Equal(2, item.Quantity);

            Assert.Contains("Packaging line", ProfileManager.Instance.GetProfileNameListFromCatalogType("PACCatalog"));
            Assert.True(ProfileManager.Instance.ProfileExists("Packaging line", "PACCatalog"));
        }

        [Fact]
        public void ProfileOnlyInTheUserFolderIsListedBesideProjectProfiles()
        {
            var projectProfile = new Profile { Name = "Filler", CatalogName = "PACCatalog", CatalogFamily = "PACCatalog" };
            var userProfile = new Profile { Name = "Capper", CatalogName = "PACCatalog", CatalogFamily = "PACCatalog" };
            Assert.True(ProfileManager.Instance.Save(projectProfile));
            Assert.True(ProfileManager.Instance.Save(userProfile));
            // Removing only the project copy leaves "Capper" in the user folder alone.
            File.Delete(Path.Combine(ProfileManager.ProjectProfilesDirectoryPath, "PACCatalog", "Capper.pfl"));

            // forceReload rebuilds the list from the folders; a cached list would still hold
            // "Capper" from its save and prove nothing.
            var names = ProfileManager.Instance.GetProfileList("PACCatalog", forceReload: true).Select(profile => profile.Name);

            Assert.Contains("Filler", names);
            Assert.Contains("Capper", names);
        }

        [Fact]
        public void ProfileWithoutNameIsNotSaved()
        {
            // An empty name would give the file no name, so Save returns false.
            var profile = new Profile { Name = string.Empty, CatalogName = "PACCatalog", CatalogFamily = "PACCatalog" };

            Assert.False(ProfileManager.Instance.Save(profile));
        }
    }
}
