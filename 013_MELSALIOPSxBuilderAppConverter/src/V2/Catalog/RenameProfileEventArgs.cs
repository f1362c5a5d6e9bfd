/*
 * Carries the event data for a profile rename: the name before the change and the profile as it is
 * afterwards, both fixed at construction.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
    public class RenameProfileEventArgs
    {
        public string oldName { get; private set; }
        public IProfile newProfile { get; private set; }

        public RenameProfileEventArgs(String oldName, IProfile newProfile)
        {
            this.oldName = oldName;
            this.newProfile = newProfile;
        }
    }
}
