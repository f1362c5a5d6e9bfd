using System.Collections.Generic;
using ALVATRO.ToolPattern.DataExchange.Policies;

namespace ALVATRO.ToolPattern.DataExchange
{
    /// <summary>
    /// A data item of an entry together with the policies it was registered with.
    /// </summary>
    public class DataEntryElement
    {
        public DataEntryElement(DataItem dataItem, IEnumerable<IContainerPolicy> policies)
        {
            this.DataItem = dataItem;
            this.Policies = policies ?? new IContainerPolicy[0];
        }

        public DataItem DataItem { get; private set; }

        public IEnumerable<IContainerPolicy> Policies { get; private set; }
    }
}
