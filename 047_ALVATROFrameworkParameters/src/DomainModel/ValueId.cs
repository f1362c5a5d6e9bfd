namespace ALVATRO.Framework.Parameters.DomainModel
{
    using System;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Data;
    using ALVATRO.ToolPattern.Parameters.Contexts;
    
    /// <summary>
    /// Defines a object that identifies a <see cref="Value" />.
    /// <para>
    /// It's a many-to-one relationship with Value.
    /// </para>
    /// <remarks>
    /// If any aspect (<see cref="IParameterContext" />) is needed by a object stored in the 
    /// <see cref="Contexts" /> collection, this class shouldn't be used. A derived class might be
    /// used instead or a new class implementing <see cref="IEntity{T}" /> interface.
    /// </remarks>
    /// </summary>
    public class ValueId : IEntity<int>
    {
        private IParameterContext[] parameterContexts;
        private string key;

        #region Properties

        public int Id
        {
            get { return ID; }
        }

        public int ID { get; set; }

        /// <summary>
        /// Gets the key which identifies this instance of ValueId.
        /// </summary>
        public string Key 
        {
            // The key is rebuilt from Contexts on every read when contexts are present, so a key
            // assigned through the setter is overwritten on the next read.
            get { return GenerateKey(); }
            set { key = value; }
        }

        /// <summary>
        /// Gets the parameter contexts used to build the key that identifies this instance of ValueId.
        /// </summary>
        public IParameterContext[] Contexts
        {
            get { return parameterContexts; }
        }

        #endregion

        #region Creation

        public ValueId() { }

        public ValueId(string key)
        {
            // A key-only ValueId has no contexts, so Key returns this stored string unchanged.
            Requires.NotNull(key, "key");

            this.key = key;
        }

        /// <summary>
        /// The key starts empty and is filled from the contexts on first read; a null array leaves
        /// it empty.
        /// </summary>
        public ValueId(IParameterContext[] parameterContexts)
        {
            this.parameterContexts = parameterContexts;
            this.key = String.Empty;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// It's a collection of <see cref="IParameterContext" /> concatenated in following form: 
        /// {context type name = <see cref="IParameterContext.Value" />}.
        /// </summary>
        /// <returns>A string which represents current instance of <see cref="ValueId" /></returns>
        private string GenerateKey()
        {
            if (parameterContexts != null)
            {
                var builder = new System.Text.StringBuilder();
                // Context order matters: the same contexts in a different order give a different
                // key. Two contexts {UserContext=bob} then {UserProfileScope=x} give
                // "{UserContext=bob}{UserProfileScope=x}".
                foreach (var parameterContext in parameterContexts)
                {
                    // Only the short type name is used, so context types with the same name in
                    // different namespaces produce the same key part.
                    var type = parameterContext.GetType();
                    builder.Append("{")
                        .Append(type.Name)
                        .Append("=")
                        .Append(parameterContext.Value)
                        .Append("}");
                }
                // Caches the built string in the field as well as returning it.
                return this.key = builder.ToString();
            }

            return key;
        }

        #endregion
    }
}
