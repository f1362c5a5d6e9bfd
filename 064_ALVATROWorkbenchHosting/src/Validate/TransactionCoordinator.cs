/*
 * Makes sure the MSDTC Windows service is Running as one IValidate check. It resumes the service
 * when paused or pause-pending and starts it when stopped or stop-pending; every other state skips
 * straight to the wait.
 */
using System;
using System.ServiceProcess;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Workbench.Hosting.Validate
{
    /// <summary>
    /// Check Framework: Distributed Transaction Coordinator is running otherwise start.
    /// </summary>
    public class TransactionCoordinator : IValidate
    {
        /// <summary>
        /// Validates this instance.
        /// </summary>
        public void Validate()
        {
            ServiceController transactionCoordinatorController = new ServiceController("MSDTC");
            // Reading Status throws InvalidOperationException if no service named MSDTC exists on
            // the machine.
            switch (transactionCoordinatorController.Status)
            {
                case ServiceControllerStatus.PausePending:
                case ServiceControllerStatus.Paused:
                    transactionCoordinatorController.Continue();
                    break;
                case ServiceControllerStatus.Stopped:
                case ServiceControllerStatus.StopPending:
                    transactionCoordinatorController.Start();
                    break;
            }

            // After 30 seconds without reaching Running, a timeout exception leaves Validate
            // uncaught.
            transactionCoordinatorController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
        }
    }
}
