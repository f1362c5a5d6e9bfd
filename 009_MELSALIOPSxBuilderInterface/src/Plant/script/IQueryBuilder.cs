namespace MELSALIO.PSxBuilder.Interface.Plant.script
{
    public interface IQueryBuilder
    {
        /// <summary>
        /// Current indent depth: Push adds one, Pop removes one. Pair each Push with a Pop so later
        /// lines return to the outer indent.
        /// </summary>
        int Level { get; }

        /// <summary>
        /// Add indenting string, then passed string
        /// </summary>
        /// <param name="content"></param>
        void Append(string content);

        /// <summary>
        /// Add indenting string, then passed string and then <see cref="System.Environment.NewLine" />
        /// </summary>
        void AppendLine(string format, params object[] arguments);

        /// <summary>
        /// Increment indenting level
        /// </summary>
        void Push();

        /// <summary>
        /// Decrement indenting level
        /// </summary>
        void Pop();

        /// <summary>
        /// See <see cref="ToString"/>
        /// </summary>
        string ToString();
    }
}
