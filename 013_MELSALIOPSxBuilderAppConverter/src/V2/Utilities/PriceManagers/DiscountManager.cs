/*
 * Keeps one process-wide tree of discount groups under a root group with a null code. The instance
 * is created on first access to Instance. Add, Delete and Match all pass through to the root.
 * Clear replaces the root with an empty one.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers
{
    // Singleton class
    public class DiscountManager
    {
        private static DiscountManager _instance;
        private IDiscountGroup _discountRoot;

        private DiscountManager()
        {
            _discountRoot = new DiscountGroup(null, null, 0);
        }

        public static DiscountManager Instance
        {
            get { return _instance ?? (_instance = new DiscountManager()); }
        }

        public void Clear()
        {
            // A new empty root drops every group; DiscountGroup.Delete moves a group's children to
            // the given parent and does not detach the group itself.
            _discountRoot = new DiscountGroup(null, null, 0);
        }

        public IDiscountGroup Add(string code, string groupName = null, int sellingRate = -1)
        {
            // The new group is passed to the root's Add, and the group it returns is handed back
            // to the caller.
            return _discountRoot.Add(new DiscountGroup(code, groupName, sellingRate), false);
        }

        public bool Delete(string code)
        {
            // Match takes a partial code, so the group it returns may have a longer code; the
            // exact Code comparison keeps Delete from removing a different group.
            IDiscountGroup group = _discountRoot.Match(code);
            if ((group == null) || (group.Code != code))
                return false;
            _discountRoot.Delete(group);
            return true;
        }

        public IDiscountGroup Match(string partialCode)
        {
            return _discountRoot.Match(partialCode);
        }
    }
}
