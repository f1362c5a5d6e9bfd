using System.Collections.Generic;
using ALVATRO.ToolPattern.DataExchange.Policies;

namespace ALVATRO.ToolPattern.DataExchange
{
    /// <summary>
    /// What a container strategy sees of a register, request or remove operation; a strategy may supply the
    /// data item of a request.
    /// </summary>
    public class ItemContext
    {
        public ItemContext(string name, DataItem dataItem, IEnumerable<IContainerPolicy> policies, IEnumerable<DataEntryElement> elements)
        {
            this.Name = name;
            this.DataItem = dataItem;
            this.Policies = policies ?? new IContainerPolicy[0];
            this.Elements = elements ?? new DataEntryElement[0];
        }

        public string Name { get; private set; }

        public DataItem DataItem { get; set; }

        public IEnumerable<IContainerPolicy> Policies { get; private set; }

        /// <summary>The items already held under <see cref="Name"/>.</summary>
        public IEnumerable<DataEntryElement> Elements { get; private set; }
    }
}
