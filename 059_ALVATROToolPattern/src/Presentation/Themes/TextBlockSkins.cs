/*
 * URI-shaped string constants naming five text block header skins, levels one to five. They follow
 * the label header pattern, with TextBlock in place of Label in the path.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    public class TextBlockSkins
    {
        public const string HeaderLevel1 = "http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel1";
        public const string HeaderLevel2 = "http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel2";
        public const string HeaderLevel3 = "http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel3";
        public const string HeaderLevel4 = "http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel4";
        public const string HeaderLevel5 = "http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel5";

       
    }
}
