using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Events;

namespace JaldaVex.Business
{
    /// <summary>
    /// <para>Component that implements a buffer for messages.</para>
    /// </summary>
    public class FeedbackBuffer : IFeedbackBuffer
    {
        /// <summary>
        /// <para>Constructor that initializes a Feedback Buffer with an Event Broker</para>
        /// </summary>
        /// <param name="eventBroker">the event broker</param>
        public FeedbackBuffer(IEventBroker eventBroker)
        {
            Requires.NotNull(eventBroker, "eventBroker");

            this.eventBroker = eventBroker;
        }

        // Dictionary that contains all information pertinent to a message
        private Dictionary<int, MessageRecord> items = new Dictionary<int, MessageRecord>();
        /// <summary>
        /// Tokens are given out increasingly from zero and are not reused until a full clear resets
        /// this counter.
        /// </summary>
        private int nextMessageIndex;

        // Categories in the buffer
        private List<string> categories = new List<string>();

        // Strings holding definitions of the channels, thus the communication system
        private string inputEventName;
        private string outputEventName;
        private IEventBroker eventBroker;

        // FeedbackOutPut event
        public event EventHandler outputEvent;

        // Max messages that a buffer could have inside
        private int maxMessageNumber = 1000;
    
        /// <summary>
        /// <para>Property that controls the maximal number of messages in the buffer.</para>
        /// </summary>
        public int MaxMessage
        {
            get { return maxMessageNumber; }
            set { maxMessageNumber = value; }
        }
        
        /// <summary>
        /// <para>Property that holds the name of the input event.</para>
        /// </summary>
        public string InputEventName
        {
            get { return inputEventName; }
            set
            {
                if (inputEventName != null)
                {
                    eventBroker.UnregisterSubscriber(inputEventName, this, "OnNewInput");
                }

                inputEventName = value;
                // The previous subscription is dropped first so one buffer listens on only one
                // input event.
                eventBroker.RegisterSubscriber(inputEventName, OnNewInput);
            }
        }
        
        /// <summary>
        /// <para>Property that holds the name of the output event.</para>
        /// </summary>
        public string OutputEventName
        {
            get { return outputEventName; }
            set
            {
                if (outputEventName != null)
                {
                    eventBroker.UnregisterPublisher(outputEventName, this, "outputEvent");
                }

                outputEventName = value;
                eventBroker.RegisterPublisher(outputEventName, this, "outputEvent");
            }
        }

        // the object lock
        private object thisLock = new object();
        
        // internal object holding the schema to validate against
        private XmlSchema internalSchema;

       /// <summary>
       /// <para>Property that holds an XmlSchema for the feedback messages in the buffer.</para>
       /// </summary>
       public string XmlSchema
       {
           get
           {
               if (internalSchema == null)
               {
                   return null;
               }

               using (StringWriter writer = new StringWriter())
               {
                   // Written without the XML declaration, whose utf-16 the setter could not read back.
                   using (XmlWriter xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
                   {
                       internalSchema.Write(xmlWriter);
                   }

                   return writer.ToString();
               }
           }

           set
           {
               if (!String.IsNullOrEmpty(value))
               {
                   // The schema text is read as ASCII, so characters outside ASCII are lost.
                   byte[] bytes = System.Text.Encoding.ASCII.GetBytes(value);
                   using (MemoryStream stream = new MemoryStream(bytes))
                   {
                       internalSchema = System.Xml.Schema.XmlSchema.Read(stream, SchemaValidationEventHandler);
                   }
               }
               else
               {
                   internalSchema = null;
               }
           }
       }

        // physical path to the schema file
        private string schemaPath;
        
        /// <summary>
        /// <para>Property that holds the path of the Xml Schema.</para>
        /// </summary>
        public string XmlSchemaPath
        {
            get
            {
                return schemaPath;
            }

            set
            {
                if (!String.IsNullOrEmpty(value))
                {
                    if (Path.IsPathRooted(value))
                    {
                        schemaPath = value;
                    }
                    else
                    {
                        // Relative paths are resolved against the entry executable's folder, not
                        // the current directory.
                        string currentExecutable = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                        schemaPath = currentExecutable + "\\" + value;
                    }

                    using (FileStream fs = new FileStream(schemaPath, FileMode.Open, FileAccess.Read))
                    {
                        internalSchema = System.Xml.Schema.XmlSchema.Read(fs, SchemaValidationEventHandler);
                    }
                }
                else
                {
                    internalSchema = null;
                }
            }
        }

        // The event handler to call when a validation error is detected
        private void PropertyValidationEventHandler(object sender, ValidationEventArgs e)
        {
            throw new FormatException(Messages.OopsWhileValidatingFeedbackMessage, e.Exception);
        }

        /// <summary>
        /// <para>A method to handle the schema validation exception event.</para>
        /// </summary>
        /// <param name="sender">the emitter object of the event</param>
        /// <param name="e">the event</param>
        private void SchemaValidationEventHandler(object sender, ValidationEventArgs e)
        {
            throw new FormatException(Messages.OopsWhileLoadingSchema, e.Exception);
        }

        /// <summary>
        /// <para>Private method to validate a message against a schema.</para>
        /// </summary>
        /// <param name="message">the string to validate</param>
        private void validateMessage(string message)
        {
            XmlDocument doc = new XmlDocument();
            // No resolver is set, so external references in messages are not fetched while
            // loading.
            doc.XmlResolver = null;
            doc.LoadXml(message);

            // Execute the validation by adding an event nandling method to the 
            // ValidationEventHandler.
            doc.Schemas.Add(internalSchema);
            try
            {
                doc.Validate(PropertyValidationEventHandler, doc.DocumentElement);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// <para>Method that puts a message in the buffer.</para>
        /// </summary>
        /// <param name="category">the category of the message (needed for clearing)</param>
        /// <param name="message">the message (could follow the schema FeedbackMessage.xsd)</param>
        /// <returns>the message token</returns>
        public int PutMessage(string category, string message)
        {
            return this.PutMessage(category, message, null);
        }

        /// <summary>
        /// <para>Method that puts a message in the buffer.</para>
        /// </summary>
        /// <param name="category">the category of the message (needed for clearing)</param>
        /// <param name="message">the message (could follow the schema FeedbackMessage.xsd)</param>
        /// <param name="context">An optional reference to another object that should be transmitted for all mapmodifiers</param>
        /// <returns>the message token</returns>
        public int PutMessage(string category, string message, object context)
        {
            Requires.NotNull(message, Messages.Message);

            if (internalSchema != null)
            {
                // message validation
                this.validateMessage(message);
            }

            int returnValue;
            lock (thisLock)
            {
                // The capacity check and insertion share the lock, so concurrent puts cannot
                // exceed the maximum; validation runs before it, outside the lock.
                if (items.Count >= maxMessageNumber)
                {
                    throw new FeedbackBufferException(ERROR.MAXIMUM_MESSAGE_REACHED);
                }

                if (category != null && !categories.Contains(category))
                {
                    categories.Add(category);
                }

                items.Add(nextMessageIndex, new MessageRecord(category, message, context));
                returnValue = nextMessageIndex++;
            }

            // if there is an output event name: send message on event queue by raising an output event
            if (outputEventName != null)
            {
                // The handler is copied so an unsubscribe between the null test and the call
                // cannot cause a NullReferenceException.
                EventHandler copyOutputEvent = outputEvent;
                if (copyOutputEvent != null)
                {
                    copyOutputEvent(
                        this,
                        new FeedbackEventArgs(category, message, context, returnValue));
                }
            }

            return returnValue;
        }

        /// <summary>
        /// <para>Method that puts a list of MessageLines.</para>
        /// </summary>
        /// <param name="messageList">List of pairs category message</param>
        /// <returns>the token of the last message</returns>
        public int PutMessageList(IEnumerable<MessageLine> messageList)
        {
            int returnValue = 0;

            Requires.NotNull(messageList, "messageList");

            foreach (MessageLine messageLine in messageList)
            {
                // Stops at the first failing message, leaving earlier ones in the buffer; an empty
                // list returns 0.
                returnValue = this.PutMessage(messageLine.Category, messageLine.Message, messageLine.Context);
            }

            return returnValue;
        }

        /// <summary>
        /// <para>Method to get the actual limitation in the buffer size.</para>
        /// </summary>
        /// <returns>the actual max</returns>
        public int GetMaxMessageNumber()
        {
            return MaxMessage;
        }

        /// <summary>
        /// <para>Method to set the max message number.</para>
        /// </summary>
        /// <param name="max">the new max</param>
        /// <returns>0==noerror or 3 if the actual number of messages is greater than specified</returns>
        public int SetMaxMessageNumber(int max)
        {
            // Lowering the limit below the current count is refused and leaves the old limit.
            if (items.Count > max)
            {
                return (int)(ERROR.SIZE_UNDER_MESSAGES);
            }
            else
            {
                MaxMessage = max;
                return (int)(ERROR.NO_ERRORS);
            }
        }

        /// <summary>
        /// <para>Method to get the count of messages inside the buffer.</para>
        /// </summary>
        /// <returns>the count</returns>
        public int GetMessageNumber()
        {
            return items.Count;
        }

        /// <summary>
        /// <para>Method that allows to clean the buffer.</para>
        /// </summary>
        /// <param name="token">Determines the clear action: FeedbackEventArgs.ClearAllToken = clear all
        /// Token Exists -> remove that message, otherwise do noting)</param>
        public void Clear(int token)
        {
            bool didSomething = false;
            lock (thisLock)
            {
                if (FeedbackEventArgs.ClearAllToken == token)
                {
                    // clean all
                    if (items.Count != 0)
                    {
                        didSomething = true;
                    }

                    items.Clear();
                    categories.Clear();
                    // Tokens restart at zero only after a full clear; removing single messages keeps
                    // the counter.
                    nextMessageIndex = 0;
                }
                else if (token >= 0 && items.ContainsKey(token))
                {
                    // a token is given, so clean that message
                    didSomething = true;
                    items.Remove(token);
                }
            }

            // signal that something has been erased
            EventHandler copyOutputEvent = outputEvent;
            if (didSomething && copyOutputEvent != null)
            {
                copyOutputEvent(this, new FeedbackEventArgs(FeedbackCommand.CLEAR, token));
            }
        }

        /// <summary>
        /// <para>Method that allows to get all the messages in the buffer.</para>
        /// </summary>
        /// <returns>a list of MessageRecords</returns>
        public IList<MessageRecord> GetMessages()
        {
            return new List<MessageRecord>(items.Values);
        }

        /// <summary>
        /// <para>Method that allows to get all the categories in the buffer.</para>
        /// </summary>
        /// <returns>a list of strings</returns>
        public IList<string> GetCategories()
        {
            return categories;
        }

        /// <summary>
        /// <para>Allows to import messages from a file.</para>
        /// </summary>
        public void Import()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// <para>Allows to export the messages in the buffer to a file.</para>
        /// </summary>
        public void Export()
        {
            throw new NotSupportedException();
        }

        // Callback for the input event: the Command of the FeedbackEventArgs selects PutMessage (PUT),
        // PutMessageList (PUTLIST), Clear (CLEAR) or SetMaxMessageNumber (SET);
        // the results of the command are written back into the FeedbackEventArgs.
        private void OnNewInput(object sender, EventArgs e)
        {
            FeedbackEventArgs fb = e as FeedbackEventArgs;
            if (fb != null)
            {
                switch (fb.Command)
                {
                    case FeedbackCommand.PUT:
                        try
                        {
                            fb.Token = this.PutMessage(fb.Category, fb.Message, fb.Context);
                            // Reports BUFFER_FULL when the token reaches the last slot of a buffer
                            // not previously cleared, e.g. token 999 with a maximum of 1000.
                            if (fb.Token == maxMessageNumber - 1)
                            {
                                fb.Error = ERROR.BUFFER_FULL;
                            }
                            else
                            {
                                fb.Error = ERROR.NO_ERRORS;
                            }
                        }
                        catch (FeedbackBufferException fe)
                        {
                            fb.Error = fe.ErrorNumber;
                        }

                        fb.MaxNumber = maxMessageNumber;
                        break;
                    case FeedbackCommand.PUTLIST:
                        try
                        {
                            fb.Token = this.PutMessageList(fb.MessageList);
                            if (fb.Token == maxMessageNumber - 1)
                            {
                                fb.Error = ERROR.BUFFER_FULL;
                            }
                            else
                            {
                                fb.Error = ERROR.NO_ERRORS;
                            }
                        }
                        catch (FeedbackBufferException fe)
                        {
                            fb.Error = fe.ErrorNumber;
                        }

                        fb.MaxNumber = maxMessageNumber;
                        break;
                    case FeedbackCommand.CLEAR:
                        Clear(fb.Token);
                        fb.MaxNumber = maxMessageNumber;
                        break;
                    case FeedbackCommand.SET:
                        SetMaxMessageNumber(fb.Token);
#pragma warning disable 618
                        fb.Error = (ERROR)SetMaxMessageNumber(fb.Token);
#pragma warning restore 618
                        break;
                    default:
                        throw new ArgumentException(Messages.WrongParameterFormatReceivedByFeedbackBufferOnEvent + inputEventName);
                }
            }
            else
            {
                throw new ArgumentException(Messages.WrongParameterFormatReceivedByFeedbackBufferOnEvent + inputEventName);
            }
        }
    }
}
