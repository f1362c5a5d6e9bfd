using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using CommonServiceLocator;

namespace ALVATRO.Framework.Security.Routing
{
    /// <summary>
    /// Service contract to route messages in a transparent way
    /// </summary>
    [ServiceContract]
    public interface ISecurityRoutingService
    {
        /// <summary>
        /// Process a message
        /// </summary>
        /// <param name="requestMessage">Message to be processed</param>
        /// <returns>Message</returns>
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message ProcessMessage(Message requestMessage);
    }
}
