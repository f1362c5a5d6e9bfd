/*
 * A log extension that holds a key; its Message is whatever ToString returns, so subclasses set
 * the text by overriding ToString.
 */
using System;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;

namespace ALVATRO.ToolPattern.Logging.Context
{
    [Serializable]
    public class LogExtension : ILogExtension
    {
        public string Key { get; private set; }

        public string Message
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Protected, so only subclasses can create instances.
        /// </summary>
        protected LogExtension(string key)
        {
            Key = key;
        }

        public static string TraceKey = "Trace";

        public static string ErrorKey = "Error"; 
    }
}
