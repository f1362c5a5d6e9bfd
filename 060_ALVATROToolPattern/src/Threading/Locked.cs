using System.Threading;

namespace ALVATRO.ToolPattern.Threading
{
    /// <summary>
    /// A state value changed atomically, for guards that must let only one caller through.
    /// </summary>
    public sealed class Locked
    {
        private long value;

        /// <summary>
        /// Sets the state to <paramref name="newValue"/> if it is <paramref name="comparand"/>;
        /// answers whether it was.
        /// </summary>
        public bool Switch(long newValue, long comparand)
        {
            return Interlocked.CompareExchange(ref this.value, newValue, comparand) == comparand;
        }

        /// <summary>
        /// Sets the state to <paramref name="newValue"/>.
        /// </summary>
        public void Switch(long newValue)
        {
            Interlocked.Exchange(ref this.value, newValue);
        }
    }
}
