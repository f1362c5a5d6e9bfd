namespace JaldaVex.Utility.FeedbackZone
{
    #pragma warning disable 3016

    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// EventArgs used within the FeedbackZone for internal communication
    /// </summary>
    public class InternalGotoSourceEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the record index
        /// </summary>
        public int recordIndex { get; set; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the InternalGotoSourceEventArgs class 
        /// </summary>
        /// <param name="index">index of the record</param>
        public InternalGotoSourceEventArgs(int index)
        {
            // The index is a position in the model's message list and is passed on unchanged to
            // PrepareGotoSourceArgs.
            this.recordIndex = index;
        }
    }

    /// <summary>
    /// EventArgs used within the FeedbackZone for internal communication
    /// </summary>
    public class InternalContextualMenuEventArgs : EventArgs
    {
        /// <summary>
        /// The name of the command
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "EventArgs almost POCO")]
        public string name;

        /// <summary>
        /// The header to be executed
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "EventArgs almost POCO")]
        public string header;

        /// <summary>
        /// Initializes a new instance of the InternalContextualMenuEventArgs class 
        /// </summary>
        /// <param name="name">name of the command</param>
        /// <param name="header">header to be executed</param>
        public InternalContextualMenuEventArgs(string name, string header)
        {
            this.name = name;
            this.header = header;
        }
    }

    /// <summary>
    /// Send the message and the context to the DTMName (for FDT Dev)
    /// </summary>
    public class GotoSourceEventArgs : EventArgs
    {
        #region Internal members
        /// <summary>
        /// The message issuing the GotoSource
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "EventArgs almost POCO")]
        public string Message;

        /// <summary>
        /// The context of the GotoSource
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "EventArgs almost POCO")]
        public object Context;

        /// <summary>
        /// The token that has issued the GotoSource
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "EventArgs almost POCO")]
        public int Token;
        #endregion

        /// <summary>
        /// Initializes a new instance of the GotoSourceEventArgs class.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="context">The message context</param>
        /// <param name="token">The Message token</param>
        public GotoSourceEventArgs(string message, object context, int token)
        {
            // Token is the position of the message, or the token the sender gave for a live
            // record. Context is passed on as received.
            this.Message = message;
            this.Context = context;
            this.Token = token;
        }
    }
}
