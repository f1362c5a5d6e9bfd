namespace ALVATRO.Modules.About
{
    using System.Collections.Generic;
    using System.Reflection;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Client.About;
    using ALVATRO.ToolPattern.Presentation.Dialogs;

    /// <summary>
    /// Shows the product, version, copyright and company that the application's assembly declares, in a
    /// message dialog titled with the product.
    /// </summary>
    public class AboutManager : IAboutManager
    {
        private readonly IMessageDialog dialog;
        private readonly Assembly assembly;

        public AboutManager(IMessageDialog dialog)
            : this(dialog, Assembly.GetEntryAssembly() ?? typeof(AboutManager).Assembly)
        {
        }

        public AboutManager(IMessageDialog dialog, Assembly assembly)
        {
            Requires.NotNull(dialog, "dialog");
            Requires.NotNull(assembly, "assembly");

            this.dialog = dialog;
            this.assembly = assembly;
        }

        /// <summary>
        /// Gets the product name (the assembly title, else its name, when no product is declared).
        /// </summary>
        public string Title
        {
            get
            {
                return Attribute<AssemblyProductAttribute>(a => a.Product)
                    ?? Attribute<AssemblyTitleAttribute>(a => a.Title)
                    ?? assembly.GetName().Name;
            }
        }

        /// <summary>
        /// Gets the lines of the box: product and version, copyright, company; a line the assembly does not
        /// declare is left out.
        /// </summary>
        public string Text
        {
            get
            {
                var lines = new List<string>();
                string version = Attribute<AssemblyInformationalVersionAttribute>(a => a.InformationalVersion)
                    ?? assembly.GetName().Version.ToString();
                lines.Add(Title + " " + version);
                string copyright = Attribute<AssemblyCopyrightAttribute>(a => a.Copyright);
                if (copyright != null)
                {
                    lines.Add(copyright);
                }
                string company = Attribute<AssemblyCompanyAttribute>(a => a.Company);
                if (company != null)
                {
                    lines.Add(company);
                }
                return string.Join("\n", lines);
            }
        }

        public void Show()
        {
            this.dialog.ShowDialog(Text, null, Title);
        }

        private string Attribute<T>(System.Func<T, string> value) where T : System.Attribute
        {
            T attribute = (T)System.Attribute.GetCustomAttribute(assembly, typeof(T));
            string text = (attribute != null) ? value(attribute) : null;
            return string.IsNullOrEmpty(text) ? null : text;
        }
    }
}
