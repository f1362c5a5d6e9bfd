using System;
using System.Collections.Generic;

namespace JaldaVex.Business
{
    /// <summary>
    /// What a <see cref="FeedbackEventArgs"/> asks of a buffer, or tells of it: put a message, put a list of
    /// messages, clear (one token or all), set the maximal number of messages.
    /// </summary>
    public enum FeedbackCommand
    {
        PUT,
        PUTLIST,
        CLEAR,
        SET
    }

    /// <summary>
    /// Results of a buffer command.
    /// </summary>
    public enum ERROR
    {
        NO_ERRORS = 0,
        BUFFER_FULL = 1,
        MAXIMUM_MESSAGE_REACHED = 2,
        SIZE_UNDER_MESSAGES = 3
    }

    /// <summary>
    /// Thrown by a buffer that cannot take a message.
    /// </summary>
    [Serializable]
    public class FeedbackBufferException : Exception
    {
        public FeedbackBufferException(ERROR errorNumber)
            : base(errorNumber.ToString())
        {
            this.ErrorNumber = errorNumber;
        }

        public ERROR ErrorNumber { get; private set; }
    }

    /// <summary>
    /// Message categories; the same values as FeedbackZoneConstants' categories, which the error list counts.
    /// </summary>
    public static class FeedbackCategory
    {
        public const string Error = "Error";
        public const string Warning = "Warning";
        public const string Information = "Information";
    }

    /// <summary>
    /// Names of the events the feedback zone publishes.
    /// </summary>
    public static class FeedbackEvents
    {
        public const string GotoSourceEvent = "GotoSourceEvent";
    }

    /// <summary>
    /// Element and attribute names of a feedback trace (see <see cref="FeedbackHelper.BuildTrace(string, string)"/>).
    /// </summary>
    public static class FeedbackTags
    {
        public const string FeedbackData = "feedbackData";
        public const string TimeStamp = "timeStamp";
        public const string Source = "source";
        public const string AttributeId = "id";
        public const string Message = "message";
        public const string NavigationPoint = "navigationPoint";
        public const string Path = "path";
        public const string PathItem = "pathItem";
        public const string AttributeName = "name";
    }

    /// <summary>
    /// A message held by a buffer.
    /// </summary>
    public class MessageRecord
    {
        public MessageRecord(string category, string message, object context)
        {
            this.Category = category;
            this.Message = message;
            this.Context = context;
        }

        public string Category { get; private set; }

        public string Message { get; private set; }

        public object Context { get; private set; }
    }

    /// <summary>
    /// A message of a list put into a buffer at once.
    /// </summary>
    public class MessageLine
    {
        public MessageLine(string category, string message, object context)
        {
            this.Category = category;
            this.Message = message;
            this.Context = context;
        }

        public string Category { get; private set; }

        public string Message { get; private set; }

        public object Context { get; private set; }
    }

    /// <summary>
    /// A feedback command sent to a buffer on its input event (the buffer writes the results back into it), or
    /// a change announced by a buffer on its output event.
    /// </summary>
    public class FeedbackEventArgs : EventArgs
    {
        /// <summary>
        /// The token of a CLEAR command that empties the whole buffer (tokens of messages are 0 or more).
        /// </summary>
        public const int ClearAllToken = -1;

        /// <summary>
        /// A message put with its context; the token is the one the buffer gave it.
        /// </summary>
        public FeedbackEventArgs(string category, string message, object context, int token)
        {
            this.Command = FeedbackCommand.PUT;
            this.Category = category;
            this.Message = message;
            this.Context = context;
            this.Token = token;
        }

        /// <summary>
        /// A message to put.
        /// </summary>
        public FeedbackEventArgs(string category, string message)
            : this(category, message, null, 0)
        {
        }

        /// <summary>
        /// A command that takes a number: the token to clear, or the maximal number of messages to set.
        /// </summary>
        public FeedbackEventArgs(FeedbackCommand command, int token)
        {
            this.Command = command;
            this.Token = token;
        }

        public FeedbackCommand Command { get; private set; }

        public string Category { get; private set; }

        public string Message { get; private set; }

        public object Context { get; private set; }

        public int Token { get; set; }

        public ERROR Error { get; set; }

        public int MaxNumber { get; set; }

        /// <summary>
        /// The messages of a PUTLIST command.
        /// </summary>
        public IEnumerable<MessageLine> MessageList { get; set; }
    }
}
