/*
 * MEF export attribute that exports a class under the IThemeDefinition contract. As a metadata
 * attribute, it also publishes ThemeName as export metadata.
 */
using System;
using System.ComponentModel.Composition;

namespace ALVATRO.ToolPattern.Presentation.Themes
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, Inherited=false)]
    public class ThemeDefinitionAttribute : ExportAttribute
    {
        public ThemeDefinitionAttribute(string themeName) : base(typeof(IThemeDefinition))
        {
            this.ThemeName = themeName;
        }

        public string ThemeName { get; private set; }
    }
}
