/*
 * Groups several product items into one bill-of-material record row. The constructor passes the
 * first item to the base view model and also stores it. Later items are appended through Add, and
 * Quantity reports the total across all stored items rather than one item's count.
 */
using System.Collections.Generic;
using System.Linq;

using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.ViewModels
{
    public class BOMRecordViewModelWrapper : BOMRecordViewModel
    {
        /// <summary>
        /// Holds every item this row stands for; it starts empty, so the constructor's Add is what
        /// makes the first item count toward Quantity.
        /// </summary>
        private List<IItem> _models = new List<IItem>();

        public BOMRecordViewModelWrapper(
                                         IItem item,
                                         FindViewModelDelegate findViewModelDelegate,
                                         InvalidateDelegate invalidateGrandTotalDelegate,
                                         InvalidateDelegate invalidateItemPriceDelegate,
                                         GetCultureDelegate getCultureDelegate
                                        )
                                        :
                                        base
                                        (
                                         item,
                                         findViewModelDelegate,
                                         invalidateGrandTotalDelegate,
                                         invalidateItemPriceDelegate,
                                         getCultureDelegate
                                        )
        {
            Add(item);
        }

        ~BOMRecordViewModelWrapper()
        {
        }

        public IEnumerable<IItem> Models
        {
            get
            {
                return
                (
                   _models
                );
            }
        }

        /// <summary>
        /// Appends without checking for duplicates, so adding the same item twice counts its
        /// quantity twice.
        /// </summary>
        public void Add(IItem item)
        {
            _models
            .Add
            (
             item
            );
        }

        /// <summary>
        /// Sums over the stored items: two items with quantities 2 and 3 give 5.
        /// </summary>
        public override int Quantity
        {
            get
            {
                return
                (
                  _models
                  .Sum
                  (
                    (model) => model.Quantity
                  )
                );
            }
        }
    }
}
