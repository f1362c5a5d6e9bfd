/*
 * Builds layout names from a view model's type name, turning every character other than an ASCII
 * letter or digit into an underscore.
 */
using System;
using System.Text.RegularExpressions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Docking;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    internal static class LayoutName
    {
        private static readonly Regex Regex = new Regex("[^a-zA-Z0-9]", RegexOptions.Compiled);

        /// <summary>
        /// A default layout whose Trackable is true gives a stable name: the type name alone, or
        /// joined to the normalized track key by a fixed separator. For example, My.Vm with key "a
        /// b" gives My_Vm, the separator, then a_b. Otherwise a GUID suffix makes every name
        /// unique.
        /// </summary>
        internal static String Generate(ViewModel model, IDockMetadata metadata)
        {
            var mname = Normalize(model.GetType().FullName);
            var definition = metadata.DefaultLayout;

            if (definition != null && definition.Trackable == true)
            {
                if (String.IsNullOrEmpty(definition.TrackKey))
                    return mname;

                var dname = Normalize(definition.TrackKey);
                return mname + "ˆ" + dname;
            }

            return mname + Guid.NewGuid().ToString("N");
        }

        private static String Normalize(String name)
        {
            return Regex.Replace(name, "_");
        }
    }
}
