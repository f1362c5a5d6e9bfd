namespace ALVATRO.ToolPattern.Extensibility
{
    /// <summary>
    /// Defines functionality for an extension point definition.
    /// </summary>
    public interface IExtensionPointDefinition
    {
        /// <summary>Gets the contract name.</summary>
        /// <value>The contract name.</value>
        string ContractName { get; }
    }
}
