/*
 * Both tests switch IsUnityUsed on in the shared builder's options and switch it off in finally,
 * so the rest of the collection sees Unity unused even after a failure. The first saves the
 * options and reads the file back with a separate OptionsModel. The second only sets the options
 * and checks the builder's Unity state on a machine without Unity Pro.
 */
using System.IO;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.PSxBuilder.Resources;
using Xunit;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    [Collection("Builder")]
    public class OptionsAndUnityTests
    {
        private readonly BuilderFixture _fixture;

        public OptionsAndUnityTests(BuilderFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void UnityUseIsSavedInTheOptionsAndLoadedBack()
        {
            ConfigurationBuilder builder = _fixture.Builder;
            IOptions options = builder.GetOptions();
            try
            {
                options.IsUnityUsed = true;
                builder.SetOptions(options);
                builder.SaveOptions();

                var saved = new OptionsModel();
                // SaveOptions writes to SavedApplicationsDirectoryPath under OPTIONS_XML_FILE,
                // where a new OptionsModel finds it.
                Assert.True(saved.Load(Path.Combine(_fixture.Environment.SavedApplicationsDirectoryPath, Constants.OPTIONS_XML_FILE)));
                Assert.True(saved.DataModel.IsUnityUsed);
                Assert.True(builder.IsUnityUsed);
            }
            finally
            {
                options.IsUnityUsed = false;
                builder.SetOptions(options);
                // Saved again so that the file on disk also goes back to Unity unused.
                builder.SaveOptions();
            }
        }

        [Fact]
        public void UnityPushStopsAtTheNotInstalledDriver()
        {
            ConfigurationBuilder builder = _fixture.Builder;
            IOptions options = builder.GetOptions();
            try
            {
                options.IsUnityUsed = true;
                builder.SetOptions(options);

                Assert.False(builder.IsUnityInstalled);
                Assert.False(builder.IsUnityReadyToUse);
                Assert.Equal(UNITY_STATE.UNITY_NOT_INSTALLED, builder.UnityState);
                Assert.Equal(UNITY_PACKAGE_INSTALLED.NO_UNITY, builder.UnityPackage);
                // Initialisation fails too, even with the option switched on.
                Assert.False(builder.InitUnity());

                // Not ready: the project is refused.
                Assert.False(builder.OpenProjectInUnity(new ConfigurationV3()));
            }
            finally
            {
                options.IsUnityUsed = false;
                builder.SetOptions(options);
            }
        }
    }
}
