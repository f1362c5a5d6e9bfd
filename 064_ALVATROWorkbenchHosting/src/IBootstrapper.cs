/*
 * Contract for a startup routine, started by one Run call.
 */
namespace ALVATRO.Workbench.Hosting
{
    public interface IBootstrapper
    {
        void Run();
    }
}
