/*
 * Marks a component that carries a replaceable log formatter.
 */
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Context;

namespace ALVATRO.Framework.Logging.Formatting
{
    internal interface ISupportFormatting
    {
        ILogFormatter Formatter { get; set; }
    }
}
