/*
 * Checks that ConfigurationModel loads an older-format configuration whose Global element has no
 * Bus element, from a temporary file that is deleted even when an assertion fails.
 */
using System.IO;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using Xunit;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Tests
{
    [Collection("Builder")]
    public class GlobalTests
    {
        /// <summary>
        /// The fixture is requested only so the shared builder collection is set up; this class
        /// does not use it.
        /// </summary>
        public GlobalTests(BuilderFixture fixture)
        {
        }

        /// <summary>
        /// A configuration of the older format whose Global holds no Bus element loads.
        /// </summary>
        [Fact]
        public void OlderConfigurationWithoutBusLoads()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<Configuration Version=\"02.00\"><Global Type=\"M340\"><BusList /></Global></Configuration>");
            try
            {
                var model = new ConfigurationModel();

                Assert.True(model.Load(path));
                Assert.NotNull(model.Conf);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
