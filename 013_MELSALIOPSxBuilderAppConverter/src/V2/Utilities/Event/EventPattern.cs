using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event
{
    /// <summary>
    /// Class that define an event pattern.
    /// </summary>
    public class EventPattern : Event, IEventPattern
    {

        #region Event hierarchy description constant values.

        /// <summary>
        /// Regular expression that is used to perfom hierarchy matching.
        /// </summary>
        public const string HierarchyRegex = "([a-zA-Z0-9.]*)";

        /// <summary>
        /// Regular expression that is used to match events of any types.
        /// </summary>
        public const string EventTypeRegex = "([a-zA-Z0-9_]*)";

        #endregion

        /// <summary>
        /// Event type. For pattern, it can be all event types.
        /// </summary>
        private String _type;

        /// <summary>
        /// Regular expression that is used to match event path.
        /// </summary>
        public System.Text.RegularExpressions.Regex EventPathMatchingRegEx = null;

        /// <summary>
        /// Event type.
        /// </summary>
        public new String Type { get { return _type; } set { _type = value; UpdateEventPath(); } }

        /// <summary>
        /// Return true if event path is matching pattern t. E.g. : should return true in case of a call such as
        /// new EventPattern("MyModule","MyClass","MyFamily").IsEventPathMatching("MyModule|MyClass|MyFamily")
        /// </summary>
        /// <param name="path">Event path to check.</param>
        /// <returns>True if event path is matching thzt pattern.</returns>
        public bool IsEventPathMatching( string path )
        {
            // Returns false for a null or blank path. It also returns false while no regex has
            // been built: the parameterless constructor runs no path setter, so such a pattern
            // matches nothing until a part is set.
            return !string.IsNullOrWhiteSpace(path) && EventPathMatchingRegEx != null && EventPathMatchingRegEx.IsMatch(path);
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        public EventPattern()
            : base(OneShot)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Event type</param>
        /// <param name="family">Event family</param>
        /// <param name="receivedDelegate">Event delegate</param>
        /// <param name="module">Module name</param>
        /// <param name="className">Class name</param>
        public EventPattern(EventType type, string family, OnEventDelegate receivedDelegate, string module = null,
                            string className = null)
            :this()
        {
            // Writes the string Type that hides the base one, so "*" can be used for the type. The
            // base EventType value stays at its default.
            Type = type.ToString();
            Family = family;
            OnEventRaised = receivedDelegate;
            // A null or empty module or class becomes a segment that matches any name.
            ModuleName = module;
            ClassName = className;
        }

        /// <summary>
        /// This runs from the base setters as well as this class's Type setter.
        /// </summary>
        protected override void UpdateEventPath()
        {
            // Empty parts and * are replaced by matching regular expressions
            string moduleNamePart = (string.IsNullOrEmpty(ModuleName) ? HierarchyRegex : ModuleName.Replace("*", HierarchyRegex));
            // Other text is inserted into the regex without escaping, so a '.' in a name matches
            // any character.
            string classNamePart = (string.IsNullOrEmpty(ClassName) ? HierarchyRegex : ClassName.Replace("*", HierarchyRegex));
            string familyPart = (string.IsNullOrEmpty(Family) ? HierarchyRegex : Family.Replace("*", HierarchyRegex));
            // The type segment allows '_' but not '.', while the other segments allow '.' but not
            // '_'. None of them can match '|', so a wildcard never spans segments.
            string typePart = (string.IsNullOrEmpty(Type) ? EventTypeRegex : Type.Replace("*", EventTypeRegex));

            // The separator sits inside brackets so '|' is a literal and not alternation. ^ and $
            // force a whole-path match. For module "Core", family "File*" and the other parts
            // empty, the pattern is
            // ^Core[|]([a-zA-Z0-9.]*)[|]File([a-zA-Z0-9.]*)[|]([a-zA-Z0-9_]*)$.
            _eventPath = String.Format(@"^{0}[{1}]{2}[{3}]{4}[{5}]{6}$",
                                                moduleNamePart, EventPathSeparator,
                                                classNamePart, EventPathSeparator,
                                                familyPart, EventPathSeparator,
                                                typePart );

            // Recompiled on every part change, so construction builds it four times.
            EventPathMatchingRegEx = new System.Text.RegularExpressions.Regex(_eventPath);
        }
    }
}
