using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/

    public interface IItemListControlChangedEventArgs : IEventArgs
    {
        // Aims: Defines if the items list of the controlled element is updated or not.
        bool IsItemListUpdated { get; }
    }

    /*************************************************/
}
