/*
 * Defines one method that builds state machines, given a Unity container.
 */
using Microsoft.Practices.Unity;

namespace JaldaVex.Business.Interfaces
{
    public interface IStateMachinesConfiguration
    {
        void CreateStateMachines(IUnityContainer container);
    }
}
