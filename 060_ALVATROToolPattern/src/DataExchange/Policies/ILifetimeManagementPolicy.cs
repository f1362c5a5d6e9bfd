using System;

namespace ALVATRO.ToolPattern.DataExchange.Policies
{
    /// <summary>
    /// Defines functionality implemented by a policy for determining options of data in a data container.
    /// </summary>
    public interface ILifetimeManagementPolicy : IContainerPolicy
    {
        /// <summary>
        /// Event raised when data is registered and will expire.
        /// </summary>
        event EventHandler<DataExpiredEventArgs> Expired;

        /// <summary>
        /// Registers data under the given name, so the policy can track it and raise Expired for
        /// it.
        /// </summary>
        void Register(string name, object data);
    }
}
