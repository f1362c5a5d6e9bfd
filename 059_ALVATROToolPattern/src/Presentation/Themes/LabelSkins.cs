/*
 * URI-shaped string constants naming label skins: five header levels, a field-name label and a
 * field-value label.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains Label skins
    /// </summary>
    public class LabelSkins
    {
        /// <summary>
        /// The five header constants share one path pattern and differ only in the trailing level
        /// number, one to five.
        /// </summary>
        public const string HeaderLevel1 = "http://zallanex-electric.com/2011/skins/Label/HeaderLevel1";
        public const string HeaderLevel2 = "http://zallanex-electric.com/2011/skins/Label/HeaderLevel2";
        public const string HeaderLevel3 = "http://zallanex-electric.com/2011/skins/Label/HeaderLevel3";
        public const string HeaderLevel4 = "http://zallanex-electric.com/2011/skins/Label/HeaderLevel4";
        public const string HeaderLevel5 = "http://zallanex-electric.com/2011/skins/Label/HeaderLevel5";
        public const string FieldNameLabel = "http://zallanex-electric.com/2011/skins/Label/FieldName";
        public const string FieldValueLabel = "http://zallanex-electric.com/2011/skins/Label/FieldValue";
    }
}
