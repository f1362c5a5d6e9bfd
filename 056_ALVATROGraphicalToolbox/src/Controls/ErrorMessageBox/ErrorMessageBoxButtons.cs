namespace ALVATRO.GraphicalToolbox.Controls.ErrorMessageBox
{
    using System;

    /// <summary>
    /// The buttons an error message box shows; combined as flags.
    /// </summary>
    [Flags]
    public enum ErrorMessageBoxButtons
    {
        DiscardButton = 1,
        SendButton = 2,
        RestartButton = 4
    }
}
