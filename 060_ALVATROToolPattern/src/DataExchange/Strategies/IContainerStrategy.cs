namespace ALVATRO.ToolPattern.DataExchange.Strategies
{
    /// <summary>
    /// Defines functionality implemented by container delivery strategy.
    /// </summary>
    /// <remarks><para>Container strategies are used by policies to extend information associated with a data iten in a container. </para><para>For example, there is a policy of persistence which in the case of persisted data must register a file name. The file name is the part of the information associated with a data item. The container strategy for this policy will provide the file name.</para></remarks>
    public interface IContainerStrategy
    {
        /// <summary>
        /// Initializes this instance of strategy with a container.
        /// </summary>
        /// <param name="container">The container this strategy will be a part of.</param>
        void Initialize(IDataContainer container);

        /// <summary>
        /// Called on registration, letting the strategy attach its own information to the item
        /// context.
        /// </summary>
        void Register(ItemContext context);
        /// <summary>
        /// Called when an item is requested.
        /// </summary>
        void Request(ItemContext context);
        /// <summary>
        /// Called when an item is removed.
        /// </summary>
        void Remove(ItemContext context);
    }
}
