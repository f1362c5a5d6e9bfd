namespace ALVATRO.ToolPattern.Parameters.Contexts
{
    /// <summary>
    /// A parameter context whose value is a given string, unless a derived context builds another one.
    /// </summary>
    public abstract class ParameterContextBase : IParameterContext
    {
        private readonly string value;

        protected ParameterContextBase(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gets the value of the context, built anew on each read.
        /// </summary>
        public string Value
        {
            get { return this.BuildContext(); }
        }

        /// <summary>
        /// Builds the value of the context; by default the value given at construction.
        /// </summary>
        protected virtual string BuildContext()
        {
            return this.value;
        }
    }
}
