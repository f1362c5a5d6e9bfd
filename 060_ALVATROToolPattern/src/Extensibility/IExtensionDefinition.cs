namespace ALVATRO.ToolPattern.Extensibility
{
    /// <summary>
    /// Defines functionality for an extension definition.
    /// </summary>
    public interface IExtensionDefinition
    {
        /// <summary>Gets the contract name.</summary>
        /// <value>The contract name.</value>
        string ContractName { get; }

        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <returns>The extension instance.</returns>
        object GetExtension();
    }
}
