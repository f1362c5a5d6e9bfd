/*
 * Two connectivity states; Connected comes first, so it is the default value.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public enum InternetConnectionState
    {
        Connected,
        Disconnected
    }
}
