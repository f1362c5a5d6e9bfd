/*
 * Reports internet connectivity through Status as Connected or Disconnected.
 */
using System.Windows;
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services
{
    public interface INetworkService
    {
        InternetConnectionState Status { get; }
    }
}
