namespace ALVATRO.ToolPattern.Client.About
{
    /// <summary>
    /// Shows the about box of the application.
    /// </summary>
    public interface IAboutManager
    {
        void Show();
    }
}
