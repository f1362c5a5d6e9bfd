/*
 * Ensures the winmgmt (WMI) service is Running before Validate returns, as one IValidate check:
 * Continue for paused states, Start for stopped states, then a bounded wait.
 */
using System;
using System.ServiceProcess;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Workbench.Hosting.Validate
{
    /// <summary>
    /// Check Framework: WMI service is running otherwise start.
    /// </summary>
    public class WMIService : IValidate
    {
        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            ServiceController wmiServiceController = new ServiceController("winmgmt");
            switch (wmiServiceController.Status)
            {
                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    wmiServiceController.Continue();
                    break;
                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StopPending:
                    wmiServiceController.Start();
                    break;
            }

            // A service that is already Running, StartPending or ContinuePending reaches this wait
            // without a command; after 30 seconds without Running, a timeout exception propagates.
            wmiServiceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
        }
    }
}
