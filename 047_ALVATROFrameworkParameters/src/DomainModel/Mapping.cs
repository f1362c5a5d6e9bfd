namespace ALVATRO.Framework.Parameters.DomainModel
{
    /// <summary>
    /// Names the provider that stores a parameter's values in a scope; a mapping without a parameter name
    /// holds for every parameter of the scope.
    /// </summary>
    public class Mapping
    {
        public Mapping(string parameterName, string scopeName, string providerName)
        {
            this.ParameterName = parameterName;
            this.ScopeName = scopeName;
            this.ProviderName = providerName;
        }

        public string ParameterName { get; private set; }

        public string ScopeName { get; private set; }

        public string ProviderName { get; private set; }
    }
}
