/*
 * Hands out one shared factory that lazily loads a resource dictionary and returns its
 * "EmptyTemplate" data template.
 */
using System.Windows;
using System.Windows.Controls;

namespace ALVATRO.GraphicalToolbox.DragDrop
{
    internal class DataTemplateFactory
    {
        private ResourceDictionary resources;
        private static DataTemplateFactory _instance;
        public static DataTemplateFactory Instance
        {
            get
            {
                // The first access creates the instance, and later reads return that same object.
                if (_instance == null)
                {
                    _instance = new DataTemplateFactory();
                }
                return _instance;
            }
        }
        public DataTemplate GetEmptyDataTemplate()
        {
            // The dictionary is built on the first call only and reused afterwards.
            if (resources == null)
            {
                resources = new EmptyDataTemplateResources();
            }
            // Yields null when the entry is missing or is not a DataTemplate.
            return resources["EmptyTemplate"] as DataTemplate;
        }
    }
}
