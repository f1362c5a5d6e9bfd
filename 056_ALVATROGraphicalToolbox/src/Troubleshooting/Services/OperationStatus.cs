/*
 * Two outcomes; Failure comes first, so it is the default value.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public enum OperationStatus
    {
        Failure,
        Success
    }
}
