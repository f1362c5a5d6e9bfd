/*
 * Internal contract for a named log source that receives supported categories and a
 * two-dimensional long matrix.
 */
namespace ALVATRO.ToolPattern.Logging.LogSources
{
    using System.Collections.Generic;

    internal interface ILogSource
    {
        string Name { get; }

        void AttachSupportedCategories(
            Dictionary<uint,ILogCategorySettings> supportedCategories);

        void UpdateConfiguration(long[,] logMatrix);
    }
}
