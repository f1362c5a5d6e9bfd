/*
 * Viewport metadata whose content is declared in its XAML and loaded by InitializeComponent when
 * constructed.
 */
namespace ALVATRO.Modules.About
{
	using System.Windows;
	using System.Windows.Markup;
	using ALVATRO.ToolPattern.Presentation.Shell;

	/// <summary>
	/// Interaction logic for ToolMetadata.xaml
	/// </summary>
	public partial class ToolMetadata : ViewPortMetadata, IComponentConnector
	{
		public ToolMetadata()
		{
			this.InitializeComponent();
		}
	}
}
