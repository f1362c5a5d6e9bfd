/*
 * A theme has a display name and image bytes, builds its ResourceDictionary, and compares by
 * equality.
 */
namespace ALVATRO.ToolPattern.Presentation.Themes
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    public interface IThemeDefinition : IEquatable<IThemeDefinition>
    {
        string DisplayName { get; }

        byte[] Image { get; }

        ResourceDictionary CreateResources();
    }
}
