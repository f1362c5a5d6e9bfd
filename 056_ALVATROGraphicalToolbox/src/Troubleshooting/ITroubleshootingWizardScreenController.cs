namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    using System;
    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// Represents the troubleshooting wizard screen controller.
    /// </summary>
    public interface ITroubleshootingWizardScreenController : IController, IDisposable
    {
    }
}
