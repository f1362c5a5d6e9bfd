/*
 * URI-shaped string constants naming the default skins for a tree view and for its items.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{   
    /// <summary>
    /// Contains tree view skins
    /// </summary>
    public class TreeViewSkins
    {
        public const string DefaultTreeView = "http://zallanex-electric.com/2011/skins/TreeView/Default";
        public const string DefaultTreeViewItem = "http://zallanex-electric.com/2011/skins/TreeViewItem/Default";
    }
}
