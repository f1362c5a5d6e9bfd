namespace ALVATRO.ToolPattern.Presentation.Themes
{
	/// <summary>
	/// Defines a new class since Infragistics does not export XamRibbonGroupSkins class to be used in code.
	/// </summary>
	public class XamRibbonGroupSkins
	{
		/// <summary>
		/// Specifies the value for <see cref="Infragistics.Windows.Primitives.SkinManager.ApplicationSkin"/> attached property which instructs the XamRibbonGroup to resolve skin applied to its parent <see cref="Infragistics.Windows.Ribbon.XamRibbon"/> control.
		/// </summary>
		public const string DefaultXamRibbonGroup = "http://zallanex-electric.com/2011/skins/RibbonGroup/Default";
	}
}
