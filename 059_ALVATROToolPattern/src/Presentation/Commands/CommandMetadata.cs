namespace ALVATRO.ToolPattern.Presentation.Commands
{
    /// <summary>
    /// Describes one command of an <see cref="IGesturedCommandsSet"/>.
    /// </summary>
    public class CommandMetadata
    {
    }
}
