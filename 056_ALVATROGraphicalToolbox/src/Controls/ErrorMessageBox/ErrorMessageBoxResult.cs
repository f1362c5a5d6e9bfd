namespace ALVATRO.GraphicalToolbox.Controls.ErrorMessageBox
{
    /// <summary>
    /// The button the user chose in an error message box; Discard is the default.
    /// </summary>
    public enum ErrorMessageBoxResult
    {
        Discard,
        Send,
        Restart
    }
}
