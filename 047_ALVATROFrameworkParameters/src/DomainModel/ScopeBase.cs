namespace ALVATRO.Framework.Parameters.DomainModel
{
    using ALVATRO.ToolPattern.Parameters.Contexts;

    /// <summary>
    /// A scope in which parameter values are stored (user, machine, project...). It builds the
    /// <see cref="ValueId"/> that keys a value within the scope.
    /// </summary>
    public abstract class ScopeBase
    {
        protected ScopeBase() { }

        protected ScopeBase(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Gets or sets the name of the scope.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Builds the id of a value from the given contexts, taken as they are.
        /// </summary>
        public virtual ValueId CreateValueId(IParameterContext[] contexts)
        {
            return new ValueId(contexts);
        }
    }
}
