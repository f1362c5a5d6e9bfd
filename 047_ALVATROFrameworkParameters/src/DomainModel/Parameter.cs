namespace ALVATRO.Framework.Parameters.DomainModel
{
    using System;

    /// <summary>
    /// A configured parameter: its name, the type of its values and the value it has where none is stored.
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, Type type, object defaultValue)
        {
            this.Name = name;
            this.Type = type;
            this.DefaultValue = defaultValue;
        }

        public string Name { get; private set; }

        public Type Type { get; private set; }

        public object DefaultValue { get; private set; }
    }
}
