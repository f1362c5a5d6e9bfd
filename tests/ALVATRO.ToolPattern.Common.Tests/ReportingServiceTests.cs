/*
 * EchoService copies the data stream to the output and takes no account of the template. The test
 * checks that rendering to a file path replaces an existing, longer file entirely.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALVATRO.ToolPattern.Reporting;
using Xunit;

namespace ALVATRO.ToolPattern.Common.Tests
{
    public class ReportingServiceTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");

        private class EchoService : IReportingService
        {
            public void Render(Stream templateStream, Stream dataStream, string baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<string, object> parameters)
            {
                dataStream.CopyTo(outputStream);
            }

            public void Render(string templateFilePath, Stream dataStream, string baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<string, object> parameters)
            {
                dataStream.CopyTo(outputStream);
            }
        }

        public void Dispose()
        {
            File.Delete(this.path);
        }

        [Fact]
        public void RenderingOverAnOlderLongerReportLeavesOnlyTheNewOne()
        {
            File.WriteAllText(this.path, "an older and longer report");

            // Rendering to a path: the file must end up holding only the copied data bytes, so no
            // tail of the older, longer text may remain.
            new EchoService().Render("template.xfd", new MemoryStream(new byte[] { 110, 101, 119 }), string.Empty, OutputFormat.PDF, this.path);

            Assert.Equal("new", File.ReadAllText(this.path));
        }
    }
}
