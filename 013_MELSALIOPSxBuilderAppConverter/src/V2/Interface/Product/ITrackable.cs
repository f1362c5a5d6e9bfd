using System;
using System.Collections.Generic;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Describes an object type that can be tagged as changed
    /// In this way, application will change a catalog reference to the first one that was found.
    /// 
    /// The new element will be computed from :
    /// all element with the same SCSF identifier ordered by increasing RESILIENCE_INDEX
    /// </summary>
    public interface ITrackable<TType>
    {
        /// <summary>
        /// Identifier linked to from object
        /// </summary>
        Guid Identifier { get; }

        /// <summary>
        /// Status of the object
        /// </summary>
        PossibleChangeEnum Status { get; set; }

        /// <summary>
        /// List of elements that where associated to the Identifier SCSF
        /// </summary>
        List<TType> ChangedElements { get; }

        /// <summary>
        /// Search the first element that identifier match
        /// </summary>
        /// <param name="identifier">indentifier to search</param>
        /// <param name="foundItem">first element found</param>
        /// <returns>true if an element found, false otherwize</returns>
        bool TryFindFromIdentifier(Guid identifier, out TType foundItem);

        /// <summary>
        /// Mark all the changed element as unchanged, and clear all the old tag
        /// </summary>
        void ClearChanges();
    }
}
