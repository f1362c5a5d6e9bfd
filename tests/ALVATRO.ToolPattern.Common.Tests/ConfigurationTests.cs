/*
 * Tests FileConfigurationAccessor on a temporary file that declares a "licensing" section. Write
 * prepends the declaration to the given body, writes the file and opens an accessor over it, and
 * Dispose deletes the file.
 */
using System;
using System.Configuration;
using System.IO;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Licensing.Configuration;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// A GUID-based name, so tests never share a file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");

        public void Dispose()
        {
            File.Delete(this.path);
        }

        private FileConfigurationAccessor Write(string body)
        {
            File.WriteAllText(this.path,
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"licensing\" type=\"ALVATRO.ToolPattern.Licensing.Configuration.LicensingConfigurationSection, ALVATRO.ToolPattern.Common\" />" +
                "</configSections>" + body + "</configuration>");
            return new FileConfigurationAccessor(this.path);
        }

        [Fact]
        public void SectionIsReadFromAConfigurationFile()
        {
            var accessor = this.Write("<licensing productName=\" PSx Builder \" productVersion=\"2.0\"><freeLicense featureName=\"Builder\" featureVersion=\"2.0\" activationId=\"A-1\" /></licensing>");

            // The second argument marks the section as required.
            var section = accessor.GetSection<LicensingConfigurationSection>("licensing", true);

            // The file's productName has spaces around it, and the section returns it trimmed.
            Assert.Equal("PSx Builder", section.ProductName);
            // A freeLicense child element is read as a FreeLicenseConfigurationElement in License.
            var license = Assert.IsType<FreeLicenseConfigurationElement>(section.License);
            Assert.Equal("A-1", license.ActivationId);
        }

        [Fact]
        public void MissingSectionIsNullWhenOptionalAndAnErrorWhenRequired()
        {
            // The section is declared but the file has no licensing element.
            var accessor = this.Write(string.Empty);

            Assert.Null(accessor.GetSection<LicensingConfigurationSection>("licensing", false));
            // The same missing section is an error when it is required.
            Assert.Throws<ConfigurationErrorsException>(() => accessor.GetSection<LicensingConfigurationSection>("licensing", true));
        }
    }
}
