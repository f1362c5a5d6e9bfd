#region Using Directives

using System;
using System.Text.RegularExpressions;
using MELSALIO.Common.Interface.Event;
using EventArgs = System.EventArgs;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Class <see cref="IEventPattern"/>.
    /// </summary>
    public class EventPattern : Event, IEventPattern
    {
        #region Constants

        /// <summary>
        /// Dots allowed so dotted names like namespaces match a single "*".
        /// </summary>
        public const string HierarchyRegex = @"([a-zA-Z0-9.]*)"; // Regex element catching everything alphanumeric separated by dot or the empty string
        public const string EventTypeRegex = "([a-zA-Z0-9_]*)"; // Regex element catching everything alphanumeric or underscore

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EventPattern"/> class.
        /// </summary>
        public EventPattern() : base(0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventPattern" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="family">The family.</param>
        /// <param name="receivedDelegate">The received delegate.</param>
        /// <param name="module">The module.</param>
        /// <param name="className">Name of the class.</param>
        public EventPattern(EventType type, string family, OnEventDelegate receivedDelegate, string module = null,
            string className = null) : this()
        {
            // Assigns the string Type hiding the base enum property; the base Type stays at its
            // default value.
            Type = type.ToString();
            Family = family;
            OnEventRaised = receivedDelegate;
            // Assigned after Family, so the regex is rebuilt once per setter and the last one sees
            // all fields.
            ModuleName = module;
            ClassName = className;
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public new string Type { get { return _type; } set { _type = value; UpdateEventPath(); } }

        private string _type;

        /// <summary>
        /// Evaluates if the <see cref="P:IEvent.EventPath"/> matches the pattern.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool IsEventPathMatching(string path)
        {
            // A null, empty or whitespace path never matches, even against an all-wildcard
            // pattern.
            return !string.IsNullOrWhiteSpace(path) && EventPathMatchingRegEx != null &&
                   EventPathMatchingRegEx.IsMatch(path);
        }

        /// <summary>
        /// Updates the model path.
        /// This function is automatically computed after, at least, the module name, the class name and the family are set correctly.
        /// This field is used as a unique identifier for the element.
        /// </summary>
        protected override void UpdateEventPath()
        {
            // Only "*" is a wildcard; other regex characters in names, such as ".", are passed
            // through unescaped and act as regex syntax.
            var moduleNamePattern = String.IsNullOrEmpty(ModuleName)
                ? HierarchyRegex
                : ModuleName.Replace("*", HierarchyRegex);
            var classNamePattern = String.IsNullOrEmpty(ClassName)
                ? HierarchyRegex
                : ClassName.Replace("*", HierarchyRegex);
            var familyPattern = String.IsNullOrEmpty(Family) ? HierarchyRegex : Family.Replace("*", HierarchyRegex);
            var typePattern = String.IsNullOrEmpty(Type) ? EventTypeRegex : Type.Replace("*", EventTypeRegex);
            // The separator is wrapped in a character class because "|" alone would mean
            // alternation; ^ and $ force a whole-path match.
            _eventPath = String.Format("^{0}[{1}]{2}[{3}]{4}[{5}]{6}$", moduleNamePattern, EventPathSeparator, classNamePattern,
                EventPathSeparator, familyPattern, EventPathSeparator , typePattern);
            // Compiled on every setter call, including from the base constructor when Type is
            // still null.
            EventPathMatchingRegEx = new Regex(_eventPath);
        }

        public Regex EventPathMatchingRegEx;
    }
}
