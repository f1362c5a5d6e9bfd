using System;
using ALVATRO.ToolPattern;

namespace ALVATRO.Framework.Printing.Presentation
{
    /// <summary>
    /// Carries the page setup chosen in the page setup dialog.
    /// </summary>
    public class PageSetupChangedEventArgs : EventArgs
    {
        public PageSetupChangedEventArgs(DefaultPageSetup pageSetup)
        {
            Requires.NotNull(pageSetup, "pageSetup");

            PageSetup = pageSetup;
        }

        public DefaultPageSetup PageSetup { get; private set; }
    }
}
