/*
 * Packs data contexts into an Open Packaging Conventions package written to a stream the caller
 * supplies, optionally adding a text report of what was included. Each context becomes one
 * maximally compressed part, named by its relative URI and filled from its source stream. A
 * failure on one context is recorded and the remaining contexts are still packed. When a report
 * generator is given, every inclusion attempt is logged to it first, and its report is then
 * written as the last part, so the report covers all contexts.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Packaging;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System;

    public class ArchivingService : IArchivingService
    {
        /// <summary>
        /// Creates archive based on dat context 
        /// </summary>
        /// <param name="dataContexts">
        /// Input data contexts
        /// </param>
        /// <param name="targetStream">
        /// Target output stream for archive
        /// </param>
        public void CreateArchive(IEnumerable<IDataContext> dataContexts, Stream targetStream)
        {
            // Passing null skips both the per-context logging and the report part.
            this.CreateArchive(dataContexts, targetStream, null);
        }

        /// <summary>
        /// Creates archive based on dat context with 
        /// </summary>
        /// <param name="dataContexts">
        /// Input data contexts
        /// </param>
        /// <param name="targetStream">
        /// Target output stream for archive
        /// </param>
        /// <param name="gatheringReportGenerator">
        /// Defines provider that provides gathering statistic information
        /// </param>
        public void CreateArchive(IEnumerable<IDataContext> dataContexts, Stream targetStream, IGatheringReportGenerator gatheringReportGenerator)
        {   
            // Disposing the package at the end of the using block flushes the parts and the
            // package structure into targetStream, which is opened for both reading and writing.
            using (Package pack = Package.Open(targetStream, FileMode.CreateNew, FileAccess.ReadWrite))
            {
                PackDataContexts(pack, dataContexts, gatheringReportGenerator);
                
                if (gatheringReportGenerator != null)
                {
                    // Unlike a data context part, a failure here is not caught and ends the whole
                    // call. One such failure is a part that already uses the report's file name.
                    var part = pack.CreatePart(PackUriHelper.CreatePartUri(new Uri(gatheringReportGenerator.FileName, UriKind.Relative)),
                                                "text/plain",
                                                CompressionOption.Maximum);
                    gatheringReportGenerator.WriteReport(part.GetStream());
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification="Design concern")]
        private static void PackDataContexts(Package pack, IEnumerable<IDataContext> dataContexts, IGatheringReportGenerator gatheringReportGenerator)
        {
            bool failureFlag;

            foreach (var context in dataContexts)
            {
                // Reset for each context, so a failure marks only that context's own log line.
                failureFlag = false;

                try
                {
                    var part = pack.CreatePart(PackUriHelper.CreatePartUri(context.RelativeUri), context.MediaType, CompressionOption.Maximum);                                            
                    using (context.SourceStream)
                    {
                        CopyStream(context.SourceStream, part.GetStream());
                    }
                }
                catch (Exception)
                {
                    // Any exception, whether from creating the part or from reading the source, is
                    // swallowed so the remaining contexts are still packed. The failure appears
                    // only as the flag passed to LogAction.
                    failureFlag = true;
                }

                if (gatheringReportGenerator != null)
                {
                    gatheringReportGenerator.LogAction(string.Format("Including file '{0}' from '{1}' provider.", 
                                                       context.RelativeUri, 
                                                       context.Provider.Name),
                                                       failureFlag);    
                }             
            }
        }

        private static void CopyStream(Stream source, Stream target)
        {
            const int BufferSize = 4096;
            
            byte[] buf = new byte[BufferSize];
            // Reads in 4096-byte chunks until Read returns 0, so a 10000-byte source gives writes
            // of 4096, 4096 and 1808 bytes.
            int bytesRead = source.Read(buf, 0, BufferSize);

            while (bytesRead > 0)
            {
                target.Write(buf, 0, bytesRead);
                bytesRead = source.Read(buf, 0, BufferSize);
            }
        }
    }
}
