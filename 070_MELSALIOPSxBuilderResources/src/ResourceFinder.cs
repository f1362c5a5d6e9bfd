using System.Resources;

namespace MELSALIO.PSxBuilder.Resources
{
    /// <summary>
    /// Finds the text shown for a resource key (a screen's Name gives its caption): the English
    /// translations first, then the constants, then the event translations; a key found in none
    /// of them is shown as it is.
    /// </summary>
    public static class ResourceFinder
    {
        public static string GetResource(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            foreach (ResourceManager manager in new[] { Translations_EN.ResourceManager, Constants.ResourceManager, EventTranslations_EN.ResourceManager })
            {
                string text = manager.GetString(name, Translations_EN.Culture);
                if (text != null)
                {
                    return text;
                }
            }

            return name;
        }
    }
}
