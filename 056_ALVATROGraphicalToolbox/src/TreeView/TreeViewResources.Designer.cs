using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace ALVATRO.GraphicalToolbox.TreeView
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class TreeViewResources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("ALVATRO.GraphicalToolbox.TreeView.TreeViewResources", typeof(TreeViewResources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string Add
		{
			get
			{
				return ResourceManager.GetString("Add", resourceCulture);
			}
		}

		internal static string AddChild
		{
			get
			{
				return ResourceManager.GetString("AddChild", resourceCulture);
			}
		}

		internal static string Copy
		{
			get
			{
				return ResourceManager.GetString("Copy", resourceCulture);
			}
		}

		internal static string Open
		{
			get
			{
				return ResourceManager.GetString("Open", resourceCulture);
			}
		}

		internal static string Paste
		{
			get
			{
				return ResourceManager.GetString("Paste", resourceCulture);
			}
		}

		internal static string Remove
		{
			get
			{
				return ResourceManager.GetString("Remove", resourceCulture);
			}
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal TreeViewResources()
		{
		}
	}
}
