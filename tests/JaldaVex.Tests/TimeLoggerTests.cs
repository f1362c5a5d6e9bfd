/*
 * Checks that the name given to SetOrigin appears in TimeLogger's dump after " : ", ending its own
 * line.
 */
using System.Text;
using JaldaVex.Utils;
using Xunit;

namespace JaldaVex.Tests
{
    public class TimeLoggerTests
    {
        [Fact]
        public void SetOriginNamesTheStartOfTheMeasurements()
        {
            TimeLogger.SetOrigin("Application start");

            var sb = new StringBuilder();
            TimeLogger.Dump(sb);
            Assert.Contains(" : Application start\n", sb.ToString());
        }
    }
}
