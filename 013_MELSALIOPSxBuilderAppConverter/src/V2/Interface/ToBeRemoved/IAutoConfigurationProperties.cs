/*
 * Declares what an auto-configuration view exposes: a WPF visibility, which of three UI states
 * shows, and generation status, percent and step text.
 */
using System.Windows;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.ToBeRemoved
{
    public enum AutoConfigurationUIList
    {
        NO_UI_VISIBLE,
        SELECTION_UI_VISIBLE,
        EDITION_UI_VISIBLE
    }

    public interface IAutoConfigurationProperties
    {
        Visibility ComponentIsVisible { get; set; }

        AutoConfigurationUIList VisibleUI { get; set; }

        string GenerateStatus { get; set; }

        int ProgressPercent { get; set; }

        string StepProgress { get; set; }

        void UpdateCPUList();
    }
}
