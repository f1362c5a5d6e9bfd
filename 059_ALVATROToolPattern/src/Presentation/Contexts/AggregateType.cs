namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    // Specifies the type of aggregate to create for combining the result of conditions.
    public enum AggregateType
    {
        // The logic is True only if all conditions are True.
        And,

        // The logic is True if one or more condition is True.
        Or
    }
}
