namespace ALVATRO.Modules.About
{
	using System.Windows;
	using System.Windows.Markup;

	/// <summary>
	/// Interaction logic for ShapeResources.xaml
	/// </summary>
	public partial class Shapes : ResourceDictionary
	{
		/// <summary>
		/// InitializeComponent loads the dictionary's XAML; without it the dictionary stays empty.
		/// </summary>
		public Shapes()
		{
			InitializeComponent();
		}
	}
}
