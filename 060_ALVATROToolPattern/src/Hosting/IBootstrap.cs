/*
 * Contract for configuring an IUnityContainer that also exposes a component name.
 */
namespace ALVATRO.ToolPattern.Hosting
{
    using Configuration;
    using Microsoft.Practices.Unity;

    public interface IBootstrap : IConfigure<IUnityContainer>
    {
        string ComponentName
        {
            get;
        }
    }
}
