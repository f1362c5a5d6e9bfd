/*
 * Brings the Windows service named ALVATROEndpointService to the Running state as one IValidate
 * check. A paused or pause-pending service is resumed, a stopped or stop-pending one is started,
 * and any other state goes straight to the wait. Nothing is caught here, so failures reach the
 * caller of Validate.
 */
using System;
using System.ServiceProcess;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Workbench.Hosting.Validate
{
    /// <summary>
    /// Check Framework: Endpoint Service is running otherwise start.
    /// </summary>
    public class EndpointService : IValidate
    {
        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            ServiceController endpointServiceController = new ServiceController("ALVATROEndpointService");
            switch (endpointServiceController.Status)
            {
                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    endpointServiceController.Continue();
                    break;
                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StopPending:
                    endpointServiceController.Start();
                    break;
            }

            // Blocks for up to 30 seconds; if Running is not reached by then, WaitForStatus throws
            // a timeout exception out of Validate.
            endpointServiceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
        }
    }
}
