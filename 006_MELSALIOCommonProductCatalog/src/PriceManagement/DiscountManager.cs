/*
 * Keeps the discount groups as a tree under one root DiscountGroup, shared through a singleton
 * created on first access; DiscountListModel clears and refills it on each successful open.
 */
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Product;
using System.Collections.Generic;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	public class DiscountManager
	{
		private static DiscountManager _instance;
		private IDiscountGroup _discountRoot;
		public static DiscountManager Instance
		{
			get
			{
				return DiscountManager._instance ?? (DiscountManager._instance = new DiscountManager());
			}
		}
		private DiscountManager()
		{
			this._discountRoot = new DiscountGroup(null, null, 0);
		}
		public void Clear()
		{
			// A new empty root drops every group; DiscountGroup.Delete moves a group's children to
			// the given parent and does not detach the group itself.
			this._discountRoot = new DiscountGroup(null, null, 0);
		}
		/// <summary>
		/// Default arguments leave the group name null and the selling rate at -1.
		/// </summary>
		public IDiscountGroup Add(string code, string groupName = null, int sellingRate = -1)
		{
			return this._discountRoot.Add(new DiscountGroup(code, groupName, sellingRate), false);
		}
		public bool Delete(string code)
		{
			// Deletion goes ahead only when the group returned by Match has exactly this Code,
			// compared case-sensitively; otherwise the method returns false and nothing changes.
			IDiscountGroup discountGroup = this._discountRoot.Match(code);
			if (discountGroup == null || discountGroup.Code != code)
			{
				return false;
			}
			this._discountRoot.Delete(discountGroup);
			return true;
		}
		public IDiscountGroup Match(string partialCode)
		{
			return this._discountRoot.Match(partialCode);
		}
	}
}
