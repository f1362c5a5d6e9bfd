/*
 * Declares the settings module, whose constructor only hands its context to the base module, and
 * the metadata describing the view port this tool opens.
 */
using System.Windows;

using MELSALIO.PSxBuilder.Settings.Core.WorkItems.Root.Controllers;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Modularity;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.WorkItems;

namespace MELSALIO.PSxBuilder.Settings.Core
{
	public class SettingsModule : Module
	{
        #region Constructors (1) 

        public SettingsModule(ModuleContext context)
            : base(context)
        {
        }

        #endregion Constructors 
	}

    public partial class ToolMetadata : ViewPortMetadata
    {
        #region Constructors (1) 

        public ToolMetadata()
        {
            // Builds the members declared in this partial class's markup part.
            InitializeComponent();
        }

        #endregion Constructors 
    }
}
