/*
 * URI-shaped string constants naming two expander skins: a default one and a main one.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains expander skins
    /// </summary>
    public class ExpanderSkins
    {
        public const string DefaultExpander = "http://zallanex-electric.com/2011/skins/Expander/Default";

        public const string MainExpander = "http://zallanex-electric.com/2011/skins/Expander/Main";

    }
}
