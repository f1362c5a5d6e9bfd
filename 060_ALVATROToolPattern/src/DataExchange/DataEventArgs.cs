using System;

namespace ALVATRO.ToolPattern.DataExchange
{
    /// <summary>Data was registered in the container under a name.</summary>
    public class RegisterEventArgs : EventArgs
    {
        public RegisterEventArgs(DataItem dataItem, string name)
        {
            this.DataItem = dataItem;
            this.Name = name;
        }

        public DataItem DataItem { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>Data was requested from the container by name.</summary>
    public class RequestEventArgs : EventArgs
    {
        public RequestEventArgs(IDataContainer container, string name)
        {
            this.Container = container;
            this.Name = name;
        }

        public IDataContainer Container { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>The data of a name was removed from the container.</summary>
    public class RemovedEventArgs : EventArgs
    {
        public RemovedEventArgs(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>The data of a name outlived its lifetime.</summary>
    public class DataExpiredEventArgs : EventArgs
    {
        public DataExpiredEventArgs(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Data was published to the workbench from outside, by a source.</summary>
    public class ExternalDataPublishedEventArgs : EventArgs
    {
        public ExternalDataPublishedEventArgs(string sourceId, string name, object data)
        {
            this.SourceId = sourceId;
            this.Name = name;
            this.Data = data;
        }

        public string SourceId { get; private set; }

        public string Name { get; private set; }

        public object Data { get; private set; }
    }
}
