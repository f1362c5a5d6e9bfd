/*
 * Configures an IPolicyContainer, either from the container alone or together with an
 * IExceptionHandlingContext.
 */
namespace ALVATRO.ToolPattern.ExceptionHandling
{
    public interface IExceptionPolicyContainerConfigurator
    {
        void Configure(IPolicyContainer container);
        void Configure(IExceptionHandlingContext context, IPolicyContainer container);
    }
}
