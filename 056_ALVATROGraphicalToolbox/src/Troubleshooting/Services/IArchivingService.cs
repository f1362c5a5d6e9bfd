/*
 * Builds an archive from data contexts into a caller-supplied stream, with an overload that also
 * takes a gathering report generator.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    using System.Collections.Generic;
    using System.IO;

    public interface IArchivingService
    {
        void CreateArchive(IEnumerable<IDataContext> dataContexts, Stream targetStream);

        void CreateArchive(IEnumerable<IDataContext> dataContexts, Stream targetStream, IGatheringReportGenerator gatheringReportGenerator);
    }
}
