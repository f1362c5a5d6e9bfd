/*
 * Merge copies the setters, triggers and resources of style2, including those from its BasedOn
 * chain, into style1. It narrows style1's TargetType when style2 targets the same or a derived
 * type.
 */
using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public static class StyleExtensions
    {
        public static void Merge(this Style style1, Style style2)
        {
            Requires.NotNull(style1, "style1");
            Requires.NotNull(style2, "style2");

            if ( style1.TargetType.IsAssignableFrom( style2.TargetType ) )
            {
                style1.TargetType = style2.TargetType;
            }
            
            // BasedOn styles are merged first, so style2's own setters and triggers come after
            // them and its resource entries overwrite theirs when keys clash.
            if ( style2.BasedOn != null )
            {
                Merge(style1, style2.BasedOn);
            }
            
            foreach ( var setter in style2.Setters )
            {
                style1.Setters.Add(setter);
            }
            
            foreach ( var trigger in style2.Triggers )
            {
                style1.Triggers.Add(trigger);
            }

            foreach (var resouceKey in style2.Resources.Keys)
            {
                style1.Resources[resouceKey] = style2.Resources[resouceKey];
            }
        }
    }
}
