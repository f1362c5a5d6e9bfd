/*
 * Ensures the MSSQL$ZALLANEXTOOLS service is Running as one IValidate check, resuming or starting
 * it as its current state requires and then waiting up to 30 seconds.
 */
using System;
using System.ServiceProcess;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Workbench.Hosting.Validate
{
    /// <summary>
    /// Check Framework: Zallanex Tools SQL Server instance is running otherwise start.
    /// </summary>
    public class ZallanexToolsServer : IValidate
    {
        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            // The name follows the MSSQL$ prefix that Windows uses for the service of a named SQL
            // Server instance.
            ServiceController zallanexToolsController = new ServiceController("MSSQL$ZALLANEXTOOLS");
            switch (zallanexToolsController.Status)
            {
                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    zallanexToolsController.Continue();
                    break;
                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StopPending:
                    zallanexToolsController.Start();
                    break;
            }

            // Errors from the status query, the commands or this wait are not caught here and
            // propagate to the caller.
            zallanexToolsController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
        }
    }
}
