/*
 * Maps numeric log event ids to display names. Nine built-in ids, 0 through 8, are registered at
 * construction, and subclasses can add more through RegisterEvent.
 */
namespace ALVATRO.ToolPattern.Logging
{
    using System.Collections.Generic;

    public class LogEventMap
    {
        /// <summary>
        /// The built-in ids are static readonly fields, not constants; LogSource passes Unknown (0)
        /// as the event id for Information, Warning, Error and Fatal.
        /// </summary>
        public static readonly int Unknown = 0;
        public static readonly int MethodEnter = 1;
        public static readonly int MethodExit = 2;
        public static readonly int MethodCall = 3;
        public static readonly int NewObject = 4;
        public static readonly int Constructor = 5;
        public static readonly int PropertyGetter = 6;
        public static readonly int PropertySetter = 7;
        public static readonly int CustomActivity = 8;

        private readonly Dictionary<int, string> map = new Dictionary<int, string>();

        public LogEventMap()
        {
            map.Add(LogEventMap.Unknown, "Unknown");
            map.Add(LogEventMap.MethodEnter, "MethodEnter");
            map.Add(LogEventMap.MethodExit, "MethodExit");
            map.Add(LogEventMap.MethodCall, "MethodCall");
            map.Add(LogEventMap.NewObject, "NewObject");
            map.Add(LogEventMap.Constructor, "Constructor");
            map.Add(LogEventMap.PropertyGetter, "PropertyGetter");
            map.Add(LogEventMap.PropertySetter, "PropertySetter");
            map.Add(LogEventMap.CustomActivity, "CustomActivity");
        }

        /// <summary>
        /// Any id that was never registered gives an empty string, not null and not "Unknown".
        /// </summary>
        public string GetEvent(int id)
        {
            if (!map.ContainsKey(id))
            {
                return string.Empty;
            }

            return map[id];
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for an id already present, so a subclass cannot
        /// reuse 0 through 8 or register the same id twice.
        /// </summary>
        protected void RegisterEvent(int id, string description)
        {
            map.Add(id, description);
        }
    }
}
