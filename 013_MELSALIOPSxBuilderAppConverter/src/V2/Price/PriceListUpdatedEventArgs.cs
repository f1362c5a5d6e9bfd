/*
 * Event data with one settable Overwrite flag, false unless the sender sets it.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Price
{
    public class PriceListUpdatedEventArgs : EventArgs
    {
        private bool _overwrite;

        public bool Overwrite { get => _overwrite; set => _overwrite = value; }
    }
}
