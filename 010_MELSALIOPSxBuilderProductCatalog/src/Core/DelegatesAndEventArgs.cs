/*
 * Two event-argument carriers for profile changes: one pairs a string old name with an IProfile,
 * the other holds one IProfile; values are set only through the constructors.
 */
using MELSALIO.PSxBuilder.ProductCatalog;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Core
{
    public class RenameProfileEventArgs
    {
        public string oldName { get; private set; }
        public IProfile newProfile { get; private set; }
        /// <summary>
        /// Both values are stored exactly as passed, with no null checks.
        /// </summary>
        public RenameProfileEventArgs(string oldName, IProfile newProfile) {
            this.oldName = oldName;
            this.newProfile = newProfile;
        }
    }

    public class DeleteProfileEventArgs
    {
        public IProfile Profile { get; private set; }
        public DeleteProfileEventArgs(IProfile profile)
        {
            this.Profile = profile;
        }
    }
}
