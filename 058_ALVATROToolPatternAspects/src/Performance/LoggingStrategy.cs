/*
 * Bit flags selecting logging points; values combine with bitwise OR.
 */
using System;

namespace ALVATRO.ToolPattern.Aspects.Performance
{
    [Flags]
    public enum LoggingStrategy
    {
        None = 0,
        Enter = 1,
        BeforeCall = 2,
        AfterCall = 4,
        BeforeNew = 8,
        AfterNew = 16,
        Exit = 32,
        /// <summary>
        /// All sets every flag, giving 63.
        /// </summary>
        All = Enter | BeforeCall | AfterCall | Exit | BeforeNew | AfterNew
    }
}
