// Stand-in for the Infragistics WPF controls (outside library), written for this project:
// the per-assembly string customizers. Each keeps one process-wide table of replacement texts, keyed by
// the resource name of the control library; a null text removes the replacement.
using System.Collections.Generic;

namespace Infragistics.Windows.Resources
{
    /// <summary>The replacement texts of one control library.</summary>
    public sealed class StringCustomizationTable
    {
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>();
        private readonly object sync = new object();

        internal void Set(string name, string value)
        {
            lock (sync)
            {
                if (value == null)
                {
                    texts.Remove(name);
                }
                else
                {
                    texts[name] = value;
                }
            }
        }
    }

    /// <summary>Replacement texts of the general controls.</summary>
    public static class Customizer
    {
        private static readonly StringCustomizationTable Table = new StringCustomizationTable();

        public static void SetCustomizedString(string name, string value)
        {
            Table.Set(name, value);
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Resources
{
    /// <summary>Replacement texts of the data presenter (grid) controls.</summary>
    public static class Customizer
    {
        private static readonly Infragistics.Windows.Resources.StringCustomizationTable Table = new Infragistics.Windows.Resources.StringCustomizationTable();

        public static void SetCustomizedString(string name, string value)
        {
            Table.Set(name, value);
        }
    }
}

namespace Infragistics.Windows.DockManager.Resources
{
    /// <summary>Replacement texts of the dock manager controls.</summary>
    public static class Customizer
    {
        private static readonly Infragistics.Windows.Resources.StringCustomizationTable Table = new Infragistics.Windows.Resources.StringCustomizationTable();

        public static void SetCustomizedString(string name, string value)
        {
            Table.Set(name, value);
        }
    }
}

namespace Infragistics.Windows.Editors.Resources
{
    /// <summary>Replacement texts of the editor controls.</summary>
    public static class Customizer
    {
        private static readonly Infragistics.Windows.Resources.StringCustomizationTable Table = new Infragistics.Windows.Resources.StringCustomizationTable();

        public static void SetCustomizedString(string name, string value)
        {
            Table.Set(name, value);
        }
    }
}

namespace Infragistics.Windows.Ribbon.Resources
{
    /// <summary>Replacement texts of the ribbon controls.</summary>
    public static class Customizer
    {
        private static readonly Infragistics.Windows.Resources.StringCustomizationTable Table = new Infragistics.Windows.Resources.StringCustomizationTable();

        public static void SetCustomizedString(string name, string value)
        {
            Table.Set(name, value);
        }
    }
}
