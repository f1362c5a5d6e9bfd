/*
 * Carries the profile being deleted as event data; the profile is set once in the constructor and
 * is read-only afterwards.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog
{
    public class DeleteProfileEventArgs
    {
        public IProfile Profile { get; private set; }

        public DeleteProfileEventArgs(IProfile profile)
        {
            this.Profile = profile;
        }
    }
}
