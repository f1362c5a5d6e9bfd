/*
 * Lets callers run the connectivity check with no arguments: the public method builds an empty
 * request, sends it through the explicit contract method to the channel, and unwraps the returned
 * bean.
 */
namespace ALVATRO.Workbench.Hosting.CheckConnectivity
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Client of the licensing connectivity service: one call, answered with a status code (0 = reachable).
    /// </summary>
    internal class CheckConnectivityServiceClient : ClientBase<CheckConnectivityService>, CheckConnectivityService
    {
        public CheckConnectivityServiceClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        checkConnectivityResponse CheckConnectivityService.checkConnectivity(checkConnectivity request)
        {
            return base.Channel.checkConnectivity(request);
        }

        public genericResponseBean checkConnectivity()
        {
            checkConnectivity inValue = new checkConnectivity();
            // The cast is needed because an explicit interface implementation can be called only
            // through the interface type.
            checkConnectivityResponse retVal = ((CheckConnectivityService)(this)).checkConnectivity(inValue);
            return retVal.@return;
        }
    }
}
