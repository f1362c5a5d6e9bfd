/*
 * Brings the ALVATRO_Watchdog_Process service to Running in the same way as the other IValidate
 * checks, resuming it if paused and starting it if stopped. Any exception from the status query,
 * the start or the 30-second wait is caught and logged, so Validate returns normally and its
 * caller cannot tell that the check failed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceProcess;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Workbench.Hosting.Validate
{
    /// <summary>
    /// Check Watchdog Service is running otherwise start.
    /// </summary>
    public class WatchdogService : IValidate
    {
        /// <summary>
        /// Validates this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Requirement")]
        public void Validate()
        {
            try
            {
                ServiceController watchdogServiceController = new ServiceController("ALVATRO_Watchdog_Process");
                switch (watchdogServiceController.Status)
                {
                    case ServiceControllerStatus.PausePending:
                    case ServiceControllerStatus.Paused:
                        watchdogServiceController.Continue();
                        break;
                    case ServiceControllerStatus.Stopped:
                    case ServiceControllerStatus.StopPending:
                        watchdogServiceController.Start();
                        break;
                }

                watchdogServiceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
            }
            catch (Exception e)
            {
                // The message is built by inserting the service name into the
                // ServiceControllerError resource text, and the caught exception is passed to the
                // logger with it.
                Logger.Error(2, string.Format(Messages.ServiceControllerError, "ALVATRO_Watchdog_Process"), string.Empty, e, new object[] { });
            }
        }
    }
}
