/*
 * Turns a required channel count into a module count using ChannelNumber. Both methods divide by
 * ChannelNumber first, so a zero value throws there; the error is logged and 0 returned.
 */
using System;
using MELSALIO.Common.Utilities;
#region Using directives

#endregion

namespace MELSALIO.PSxBuilder.ProductCatalog.Product.Module
{
    public class Module : Product, PSxBuilder.Interface.Product.Module.IModule
    {
        public const string MODULE_TYPE_CANOPEN = "KIT_EXTENSION_CANOPEN";
        /// <summary>
        /// Channel number
        /// </summary>
        public int ChannelNumber { get; set; }

        /// <summary>
        /// Slot Number usage of the module  
        /// </summary>
        public int SlotNumber { get; set; }

        /// <summary>
        /// Ceiling division: 20 channels with 8 per module gives 2 remainder 4, so 3 modules.
        /// </summary>
        public int GetModuleCountFromChannelNumber(int channelNumberDefined)
        {
            int moduleCount = 0;
            try
            {
                moduleCount = channelNumberDefined / this.ChannelNumber;
                if (channelNumberDefined % this.ChannelNumber > 0)
                    moduleCount++;
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error(ex.Message);
            }
            return moduleCount;
        }

        /// <summary>
        /// Adds a module only when the remainder lies outside minModuleChNumber to
        /// smallerModuleChNumber and that module would leave fewer than minModuleChNumber channels
        /// unused; with 16 per module, min 4, smaller 8: 46 gives 2 remainder 14 and 48 minus 46
        /// leaves 2 unused, so 3, while 40 leaves remainder 8, inside the range, so 2.
        /// </summary>
        public int GetMinModuleCountFromChannelNumber(int channelNumberDefined, int minModuleChNumber, int smallerModuleChNumber)
        {
            int moduleCount = 0;
            try
            {
                moduleCount = channelNumberDefined / this.ChannelNumber;
                int remainingChannels = channelNumberDefined % this.ChannelNumber;
                if ((remainingChannels > smallerModuleChNumber) || (remainingChannels < minModuleChNumber))
                {
                    int unusedChannels = ((moduleCount + 1) * this.ChannelNumber) - channelNumberDefined;
                    if (unusedChannels < minModuleChNumber)
                        moduleCount++;
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error(ex.Message);
            }
            return moduleCount;
        }

    }
}
