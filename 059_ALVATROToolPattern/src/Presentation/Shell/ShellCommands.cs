/*
 * Central set of routed commands for the shell's menus, toolbars and bindings. Commands with a WPF
 * built-in equivalent reuse the ApplicationCommands instances, so they keep their standard
 * gestures and text and also reach controls that already handle them. The rest are new commands
 * owned by this class. Command bindings match by instance, so handlers must bind to these exact
 * fields.
 */
using System.Windows.Input;

namespace ALVATRO.ToolPattern.Presentation.Shell
{
    public static class ShellCommands
    {
        /// <summary>
        /// Commands created here carry no input gestures, so they have no keyboard shortcut unless
        /// one is added to their InputGestures where they are used.
        /// </summary>
        public static readonly RoutedCommand About = new RoutedCommand("About", typeof(ShellCommands));
        public static readonly RoutedCommand StartPage = new RoutedCommand("StartPage", typeof(ShellCommands));
        public static readonly RoutedCommand Settings = new RoutedCommand("Settings", typeof(ShellCommands));
        public static readonly RoutedCommand Logout = new RoutedCommand("Logout", typeof(ShellCommands));
        public static readonly RoutedCommand New = ApplicationCommands.New;
        public static readonly RoutedCommand Open = ApplicationCommands.Open;
        public static readonly RoutedCommand Save = ApplicationCommands.Save;
        public static readonly RoutedCommand Import = new RoutedCommand("Import", typeof(ShellCommands));
        public static readonly RoutedCommand Export = new RoutedCommand("Export", typeof(ShellCommands));
        public static readonly RoutedCommand Print = ApplicationCommands.Print;
        public static readonly RoutedCommand PrintPreview = ApplicationCommands.PrintPreview;
        public static readonly RoutedCommand Undo = ApplicationCommands.Undo;
        public static readonly RoutedCommand Redo = ApplicationCommands.Redo;
        public static readonly RoutedCommand Cut = ApplicationCommands.Cut;
        public static readonly RoutedCommand Copy = ApplicationCommands.Copy;
        public static readonly RoutedCommand Paste = ApplicationCommands.Paste;
        /// <summary>
        /// Search is the same instance as ApplicationCommands.Find, so a binding for either one
        /// handles both.
        /// </summary>
        public static readonly RoutedCommand Search = ApplicationCommands.Find;
        public static readonly RoutedCommand Help = ApplicationCommands.Help;
        public static readonly RoutedCommand ToggleFullScreen = new RoutedCommand("ToggleFullScreen", typeof(ShellCommands));
        public static readonly RoutedCommand EscapeFullScreen = new RoutedCommand("EscapeFullScreen", typeof(ShellCommands));
        /// <summary>
        /// Expand/collapse and show/hide are distinct command pairs, and each command needs its own
        /// binding.
        /// </summary>
        public static readonly RoutedCommand ExpandProjectManager = new RoutedCommand("ExpandProjectManager", typeof(ShellCommands));
        public static readonly RoutedCommand CollapseProjectManager = new RoutedCommand("CollapseProjectManager", typeof(ShellCommands));
        public static readonly RoutedCommand ShowProjectManager = new RoutedCommand("ShowProjectManager", typeof(ShellCommands));
        public static readonly RoutedCommand HideProjectManager = new RoutedCommand("HideProjectManager", typeof(ShellCommands));
    }
}
