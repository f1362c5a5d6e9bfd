// Stand-in for Infragistics.Windows.Ribbon RibbonGroup and MenuTool (Infragistics WPF ribbon; not served by the
// package registry), written for this project: JaldaVex.Utility.UndoRedo (037) derives a control from RibbonGroup
// and places MenuTools in it from XAML (namespace http://infragistics.com/Ribbon). A group is a headed list of
// tools; a menu tool is a menu item whose sub-items drop down.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Ribbon", "Infragistics.Windows.Ribbon")]

namespace Infragistics.Windows.Ribbon
{
    public class RibbonGroup : HeaderedItemsControl
    {
    }

    public class MenuTool : MenuItem
    {
    }
}
