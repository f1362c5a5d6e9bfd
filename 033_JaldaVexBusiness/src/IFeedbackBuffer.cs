using System.Collections.Generic;

namespace JaldaVex.Business
{
    /// <summary>
    /// A buffer of feedback messages (errors, warnings, informations, output lines) fed through the event broker
    /// on its input event and announcing each change on its output event.
    /// </summary>
    public interface IFeedbackBuffer
    {
        string InputEventName { get; set; }

        string OutputEventName { get; set; }

        int MaxMessage { get; set; }

        string XmlSchema { get; set; }

        string XmlSchemaPath { get; set; }

        int PutMessage(string category, string message);

        int PutMessage(string category, string message, object context);

        int PutMessageList(IEnumerable<MessageLine> messageList);

        int GetMaxMessageNumber();

        int SetMaxMessageNumber(int max);

        int GetMessageNumber();

        void Clear(int token);

        IList<MessageRecord> GetMessages();

        IList<string> GetCategories();

        void Import();

        void Export();
    }

    /// <summary>
    /// Gives its clients feedback buffers by name.
    /// </summary>
    public interface IFeedbackProvider
    {
        Dictionary<string, IFeedbackBuffer> Buffers { get; }

        void AddBuffer(string name, IFeedbackBuffer buffer);

        IFeedbackBuffer GetBuffer(string name);

        void DeleteBuffer(string name);
    }
}
