namespace ALVATRO.ToolPattern.Data
{
    /// <summary>
    /// Represents basic entity identified by id.
    /// </summary>
    /// <typeparam name="TIdentifier">The type of entity identifier.</typeparam>
    public interface IEntity<TIdentifier>
    {
        /// <summary>
        /// Gets the entity identifier.
        /// </summary>
        /// <value>The entity identifier.</value>
        TIdentifier Id { get; }
    }
}
