/*
 * Keyed collection of template parameters that uses each parameter's Name as its lookup key, so
 * names must be unique within one formatter.
 */
using System.Collections.ObjectModel;

namespace ALVATRO.GraphicalToolbox.Troubleshooting.Mail
{
    public class ParameterCollection : KeyedCollection<string, IParameter>
    {

        #region Public methods

        protected override string GetKeyForItem(IParameter item)
        {
            // Read when an item is added, so the key must not change afterwards.
            return item.Name;
        }

        #endregion
    }
}
