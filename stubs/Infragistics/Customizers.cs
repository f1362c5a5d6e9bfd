// Stand-in for the Infragistics WPF controls (outside library), written for this project:
// the per-library string customizers. Each keeps one process-wide table of replacement texts, keyed by
// the resource name of its control library; a null text removes the replacement.
using System.Collections.Generic;

namespace Infragistics.Windows.Resources
{
    /// <summary>The replacement texts of the control library <typeparamref name="TLibrary"/> names.</summary>
    public abstract class StringCustomizer<TLibrary> where TLibrary : StringCustomizer<TLibrary>
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>();

        public static void SetCustomizedString(string name, string value)
        {
            lock (Texts)
            {
                if (value == null)
                {
                    Texts.Remove(name);
                }
                else
                {
                    Texts[name] = value;
                }
            }
        }
    }

    /// <summary>Replacement texts of the general controls.</summary>
    public sealed class Customizer : StringCustomizer<Customizer>
    {
        private Customizer()
        {
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Resources
{
    /// <summary>Replacement texts of the data presenter (grid) controls.</summary>
    public sealed class Customizer : Infragistics.Windows.Resources.StringCustomizer<Customizer>
    {
        private Customizer()
        {
        }
    }
}

namespace Infragistics.Windows.DockManager.Resources
{
    /// <summary>Replacement texts of the dock manager controls.</summary>
    public sealed class Customizer : Infragistics.Windows.Resources.StringCustomizer<Customizer>
    {
        private Customizer()
        {
        }
    }
}

namespace Infragistics.Windows.Editors.Resources
{
    /// <summary>Replacement texts of the editor controls.</summary>
    public sealed class Customizer : Infragistics.Windows.Resources.StringCustomizer<Customizer>
    {
        private Customizer()
        {
        }
    }
}

namespace Infragistics.Windows.Ribbon.Resources
{
    /// <summary>Replacement texts of the ribbon controls.</summary>
    public sealed class Customizer : Infragistics.Windows.Resources.StringCustomizer<Customizer>
    {
        private Customizer()
        {
        }
    }
}
