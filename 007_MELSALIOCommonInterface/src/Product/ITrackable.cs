/*
 * Tracks an object by Guid and change status, keeps its changed elements and looks one up by
 * identifier using the Try pattern.
 */
using System;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Enum;

namespace MELSALIO.Common.Interface.Product
{
    public interface ITrackable<TType>
    {
        Guid Identifier { get; }
        PossibleChangeEnum Status { get; set; }
        List<TType> ChangedElements { get; }

        bool TryFindFromIdentifier(Guid identifier, out TType foundItem);

        void ClearChanges();
    }
}
