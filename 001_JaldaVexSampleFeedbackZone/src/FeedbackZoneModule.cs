/*
 * Declares a module whose constructor only passes its context to the base module class and adds
 * nothing else.
 */
namespace JaldaVex.Sample.FeedbackZone
{
    using System;

    [CLSCompliant(false)]
    public class FeedbackZoneModule : ALVATRO.ToolPattern.Modularity.Module
    {
        public FeedbackZoneModule(ALVATRO.ToolPattern.Modularity.ModuleContext context)
            : base(context)
        {
        }
    }
}
