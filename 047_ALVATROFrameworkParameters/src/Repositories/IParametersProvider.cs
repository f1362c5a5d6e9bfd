namespace ALVATRO.Framework.Parameters.Repositories
{
    using ALVATRO.Framework.Parameters.DomainModel;

    /// <summary>
    /// Defines the operations available over a provider of parameter values. 
    /// </summary>
    public interface IParametersProvider
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }

        /// <summary>
        /// Gets the value of a given parameter in an specific scope and with a specified id.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="scope">The scope.</param>
        /// <param name="valueId">The value id.</param>
        /// <returns>the parameter value.</returns>
        Value GetValue(Parameter parameter, ScopeBase scope, ValueId valueId);

        /// <summary>
        /// Sets the value of a given parameter in an specific scope and with a specified id.
        /// </summary>
        /// <param name="value">The value.</param>
        void SetValue(Value value);

        /// <summary>
        /// Restores the value of a given parameter in an specific scope and with a specified id.
        /// </summary>
        /// <param name="value">The value.</param>
        void ResetValue(Value value);
    }
}
