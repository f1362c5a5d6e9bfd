namespace ALVATRO.ToolPattern.DataExchange
{
    /// <summary>
    /// A piece of data held by the data container.
    /// </summary>
    public class DataItem
    {
        public DataItem(object data)
        {
            this.Data = data;
        }

        public object Data { get; private set; }
    }
}
