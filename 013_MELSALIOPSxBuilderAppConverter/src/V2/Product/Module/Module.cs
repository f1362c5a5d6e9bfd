/*
 * Adds channel and slot counts to a product and turns a requested number of channels into a number
 * of modules of this type. Both methods divide by ChannelNumber; when it is zero they log the
 * division error and return 0.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product.Module
{
    [Serializable]
    public class Module : Product, IModule
    {
        public const string MODULE_TYPE_CANOPEN = "KIT_EXTENSION_CANOPEN";

        public int ChannelNumber { get; set; }

        public int SlotNumber { get; set; }

        public int GetModuleCountFromChannelNumber(int channelNumberDefined)
        {
            int moduleCount = 0;
            try
            {
                // Rounds up: 20 channels with ChannelNumber 8 give 2 full modules and 4 left over,
                // so 3.
                moduleCount = channelNumberDefined / ChannelNumber;
                if ((channelNumberDefined % ChannelNumber) > 0)
                    moduleCount++;
            }
            catch (Exception ex)
            {
                ApplicationContext.Logger.Error(ex.Message);
            }

            return moduleCount;
        }

        public int GetMinModuleCountFromChannelNumber(int channelNumberDefined, int minModuleChNumber, int smallerModuleChNumber)
        {
            int moduleCount = 0;
            try
            {
                moduleCount = channelNumberDefined / ChannelNumber;
                int rest = channelNumberDefined % ChannelNumber;
                // A remainder outside the range from minModuleChNumber to smallerModuleChNumber
                // may need one more module.
                if (rest > smallerModuleChNumber || rest < minModuleChNumber)
                {
                    // Counts the spare channels one extra module would leave. With ChannelNumber
                    // 8, minimum 2 and smaller 4, 23 channels leave remainder 7 and spare 1, which
                    // is below 2, so 3 modules; 16 channels give spare 8, so 2 modules.
                    int fakeChannel = ((moduleCount + 1) * ChannelNumber) - channelNumberDefined;
                    if (fakeChannel < minModuleChNumber)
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
