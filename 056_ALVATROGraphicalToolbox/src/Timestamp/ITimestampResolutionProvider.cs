namespace ALVATRO.GraphicalToolbox.Timestamp
{
    using System.Collections.Generic;

    /// <summary>
    /// Gives the timestamp resolutions a view can show.
    /// </summary>
    public interface ITimestampResolutionProvider
    {
        IEnumerable<TimestampResolution> GetTimestampResolutions();

        TimestampResolution GetResolutionByName(string name);
    }
}
