/*
 * Declares the properties an auto-configuration view binds to: a WPF Visibility, which UI is shown
 * (an AutoConfigurationUIList value), status text, a progress percentage and a step label.
 * UpdateCPUList is its one method and asks the implementation to refresh the CPU list.
 */
using System.Windows;

namespace MELSALIO.PSxControllerSizer.Interface.ToBeRemoved
{
    public interface IAutoConfigurationProperties
    {
        #region Public Properties

        Visibility ComponentIsVisible { get; set; }

        AutoConfigurationUIList VisibleUI { get; set; }

        string GenerateStatus { get; set; }

        int ProgressPercent { get; set; }

        string StepProgress { get; set; }

        #endregion Public Properties

        #region Public Methods

        void UpdateCPUList();

        #endregion Public Methods
    }
}
