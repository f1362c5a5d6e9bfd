/*
 * Screen controller for the builder, built on the multiple-screen base with the default state and
 * trigger types. It adds a fixed name and, on disposal, an attempt to exit the component before
 * the base disposal.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.ScreenControllers;
using ALVATRO.ToolPattern.WorkItems;
using MELSALIO.PSxBuilder.Data;

using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.Common.Utilities;


namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    /// <summary>
    /// Default Sizer application screen controller.
    /// </summary>
    public class PSxBuilderScreenController : MELSALIO.PSxBuilder.Utilities.MultipleScreenControllerBase<PSxBuilder.Interface.Internal.DefaultState,
		PSxBuilder.Interface.Internal.DefaultTrigger,
		IPSxBuilderScreenController>, IPSxBuilderScreenController
    {

        /// <summary>
        /// Returned by Name; being static and writable, any change affects every instance.
        /// </summary>
        public static string SIZER_SCREEN_CONTROLLER_NAME = "BUILDER_SCREEN_CONTROLLER";

         public PSxBuilderScreenController(WorkItem workItem)
            : base(workItem)
        {
        }

        protected override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// ExitComponent runs first and any exception it throws is swallowed, so base disposal
        /// always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ExitComponent();
                }
                catch { }
            }
            base.Dispose(disposing);
        }

        public override string Name
        {
            get { return SIZER_SCREEN_CONTROLLER_NAME; }
        }
    }
}
