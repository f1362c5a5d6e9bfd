/*
 * Provides a report file name through a single parameterless method.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public interface IReportFileNameProvider
    {
        string GetFileName();
    }
}
