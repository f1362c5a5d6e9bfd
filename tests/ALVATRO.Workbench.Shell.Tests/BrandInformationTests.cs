/*
 * Checks that the window title puts the open project's name and " - " before the application name.
 * The change event is raised only when the project name really changes, including when it is
 * cleared back to null.
 */
using Xunit;

namespace ALVATRO.Workbench.Shell.Tests
{
    /// <summary>
    /// The window title (065): the application name, preceded by the project the tools open.
    /// </summary>
    public class BrandInformationTests
    {
        [Fact]
        public void TheTitleNamesTheOpenProjectAndChangesWithIt()
        {
            var brand = new BrandInformation("PSx Builder");
            int changes = 0;
            brand.ApplicationTitleChanged += (s, e) => changes++;

            Assert.Equal("PSx Builder", brand.ApplicationTitle);

            brand.ProjectName = "Plant 1";
            Assert.Equal("Plant 1 - PSx Builder", brand.ApplicationTitle);
            Assert.Equal(1, changes);

            // Setting the same name again leaves the count at one, so no event is raised.
            brand.ProjectName = "Plant 1";
            Assert.Equal(1, changes);

            // Clearing the project drops both the name and the separator, and this raises the
            // second event.
            brand.ProjectName = null;
            Assert.Equal("PSx Builder", brand.ApplicationTitle);
            Assert.Equal(2, changes);
        }
    }
}
