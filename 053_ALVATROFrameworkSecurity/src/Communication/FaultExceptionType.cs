namespace ALVATRO.Framework.Security.Communication
{
    using System.Configuration;

    /// <summary>
    /// Defines type member.
    /// </summary>
    public sealed class FaultExceptionType : ConfigurationElement
    {
        /// <summary>
        /// Gets the type name.
        /// </summary>
        [ConfigurationProperty("Type", IsKey = true, IsRequired = true)]
        public string Type
        {
            get
            {
                // Type is the required key of the element, so entries are told apart by this
                // assembly-qualified name.
                return this["Type"].ToString();
            }

            private set
            {
                this["Type"] = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultExceptionType"/> class.
        /// </summary>
        public FaultExceptionType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FaultExceptionType"/> class.
        /// </summary>
        /// <param name="type">The assembly qualified type name.</param>
        public FaultExceptionType(string type)
        {
            // Expects an assembly-qualified name so the behavior can resolve it later with
            // Type.GetType.
            this.Type = type;
        }
    }
}
