/*
 * Runs the converter's command line through ConverterRun, which supplies a folder and captures the
 * output. Each malformed call prints a message, mostly together with the usage text, and still
 * answers exit code 0.
 */
using System.IO;
using Xunit;

namespace AppConverter.Tests
{
    public class ArgumentTests
    {
        [Fact]
        public void MissingArguments_PrintTheUsageAndAnswerZero()
        {
            using (var run = new ConverterRun())
            {
                Assert.Equal(0, run.Run());
                Assert.Contains("Format:", run.Output);
            }
        }

        [Fact]
        public void UnknownSwitch_IsRejectedBeforeAnythingIsRead()
        {
            using (var run = new ConverterRun())
            {
                // "-x" is rejected first, so the valid folder given after it is never read.
                Assert.Equal(0, run.Run("-x", run.Folder));
                Assert.Contains("Wrong switch", run.Output);
                Assert.Contains("Format:", run.Output);
            }
        }

        [Fact]
        public void SecondSwitch_InPlaceOfThePath_IsRejected()
        {
            using (var run = new ConverterRun())
            {
                // "-c" stands where the path belongs, so it counts as a second switch.
                Assert.Equal(0, run.Run("-t", "-c"));
                Assert.Contains("Only one switch is supported", run.Output);
            }
        }

        [Fact]
        public void MissingInput_IsReportedWithTheUsage()
        {
            using (var run = new ConverterRun())
            {
                // A path inside the run's folder that is never created.
                var missing = Path.Combine(run.Folder, "nothing-here");

                Assert.Equal(0, run.Run("-c", missing));
                Assert.Contains("does not exist", run.Output);
                Assert.Contains("Format:", run.Output);
            }
        }
    }
}
