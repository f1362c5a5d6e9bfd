using System;
using ALVATRO.ToolPattern.Controllers;

namespace ALVATRO.Framework.Printing.Presentation
{
    /// <summary>
    /// Represents a page setup controller.
    /// </summary>
    public interface IPageSetupController : IController
    {
        /// <summary>
        /// Occurs when page setup is changed.
        /// </summary>
        event EventHandler<PageSetupChangedEventArgs> PageSetupChanged;
        /// <summary>
        /// Save page setup to default page setup
        /// </summary>
        /// <param name="pageSetup">page setup to save</param>
        void Save(DefaultPageSetup pageSetup);

        /// <summary>
        /// Display <see cref="PageSetupViewModel" />.
        /// </summary>
        /// <param name="pageSetup">defaults page setup</param>
        void Execute(DefaultPageSetup pageSetup);
    }
}
