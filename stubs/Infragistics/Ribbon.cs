// Stand-in for the Infragistics WPF controls (outside library), written for this project:
// the ribbon group and its menu tool, shown as a WPF HeaderedItemsControl and MenuItem. XAML
// reaches them through the ribbon namespace URI.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Ribbon", "Infragistics.Windows.Ribbon")]

namespace Infragistics.Windows.Ribbon
{
    /// <summary>A group of tools in a ribbon tab.</summary>
    public class RibbonGroup : HeaderedItemsControl
    {
    }

    /// <summary>A ribbon tool that opens a menu.</summary>
    public class MenuTool : MenuItem
    {
    }
}
