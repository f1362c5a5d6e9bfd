namespace ALVATRO.ToolPattern.Presentation.Commands
{
    // Specifies which kind of element will trigger the command.
    public enum TriggeringStrategy
    {
        // Events emitted by any child element will trigger the command.
        All,

        // Events from the targeted element will trigger the commands.
        Self
    }
}
