using System;

namespace JaldaVex.Utility.FeedbackZone
{
    /// <summary>
    /// Defines GridRecord class deriving System.ComponentModel.INotifyPropertyChanged
    /// </summary>
    public class GridRecord : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Category is the only member that can be changed and notified. Context and Token are
        /// fixed at construction.
        /// </summary>
        private string category;

        /// <summary>
        /// Gets or sets feedback type 'information', 'warning', or 'error'
        /// </summary>
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                // This raises on every set, even when the value is unchanged.
                this.category = value;
                this.OnPropertyChanged("Category");
            }
        }

        /// <summary>
        /// The raw feedback message, as contained in the source file.
        /// </summary>
        protected string rawMessage { get; set; }

        /// <summary>
        /// The context of the feedback given as an object (e.g. an XmlDocument)
        /// </summary>
        private object context;

        /// <summary>
        /// Gets The context of the feedback given as an object (e.g. an XmlDocument)
        /// </summary>
        public object Context
        {
            get { return this.context; }
        }

        /// <summary>
        /// Every feedback has a token to identify it.
        /// </summary>
        private int token;

        /// <summary>
        /// Gets Every feedback has a token to identify it.
        /// </summary>
        public int Token
        {
            get { return this.token; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRecord"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="rawMessage">The raw message.</param>
        /// <param name="context">The context.</param>
        /// <param name="token">The token.</param>
        public GridRecord(string category, string rawMessage, object context, int token)
        {
            // Fields are written directly, so the constructor raises no PropertyChanged.
            this.category = category;
            this.rawMessage = rawMessage;
            this.context = context;
            this.token = token;
        }

        /// <summary>
        /// Gets the raw message.
        /// </summary>
        /// <returns>Raw message value</returns>
        public string GetRawMessage()
        {
            return this.rawMessage;
        }

        /// <summary>
        /// Match search for an item.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns></returns>
        public virtual bool MatchSearch(string target)
        {
            // String.Contains does an ordinal, case-sensitive match. An empty target matches any
            // non-null message. A null target throws ArgumentNullException, and a null rawMessage
            // throws NullReferenceException. Subclasses may override this.
            return this.rawMessage.Contains(target);
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="info">The info.</param>
        protected void OnPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
    }
}
