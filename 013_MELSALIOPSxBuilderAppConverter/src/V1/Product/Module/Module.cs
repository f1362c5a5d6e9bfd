/*
 * Product subclass for modules that carry a per-module channel count and a slot number, with two
 * methods that turn a required channel total into a module count. GetModuleCountFromChannelNumber
 * rounds up so every channel is covered; GetMinModuleCountFromChannelNumber rounds down and adds a
 * module only when the leftover gap passes its threshold test. Both divide by ChannelNumber, so
 * that value has to be set to a non-zero number first; any exception is logged and the method
 * returns 0.
 */
using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Product.Module
{
    public class Module : Product, IModule
    {
        #region Constants
        public const string MODULE_TYPE_CANOPEN = "KIT_EXTENSION_CANOPEN";
        #endregion

        #region Interface implementation (thanx to Visual studio)
        public int ChannelNumber { get; set; }
        public int SlotNumber { get; set; }
        #endregion

        #region Methodes

        /// <summary>
        /// Permit to calculate the module count number for a certain channel number
        /// Example:
        /// AO module is composed of 8 channels
        /// Number of channel defined for a project : 11
        /// Number of module return: 2
        /// </summary>
        /// <param name="channelNumberDefined"></param>
        /// <returns></returns>
        public int GetModuleCountFromChannelNumber(int channelNumberDefined)
        {
            int moduleCount = 0;

            try
            {
                // Integer division, then one more module for any remainder: 11 channels on
                // 8-channel modules gives 11 / 8 = 1 with remainder 3, so 2.
                moduleCount = channelNumberDefined / this.ChannelNumber;
                
                if (channelNumberDefined % this.ChannelNumber > 0)
                    moduleCount++;
            }
            catch(Exception ex)
            {
                MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application.ApplicationContext.Logger.Error(ex.Message);
            }

            return moduleCount;
        }

        public int GetMinModuleCountFromChannelNumber(int channelNumberDefined, int minModuleChNumber, int smallerModuleChNumber)
        {
            int moduleCount = 0;


            try
            {
                moduleCount = channelNumberDefined / this.ChannelNumber;
                int moduleChannelDelta = channelNumberDefined % this.ChannelNumber;

                if (moduleChannelDelta > smallerModuleChNumber || moduleChannelDelta < minModuleChNumber)
                {
                    // With ChannelNumber 8, minimum 4 and smaller 2: 23 channels gives count 2 and
                    // remainder 7, which is above 2; the gap up to 24 is 1, below 4, so 3. With 19
                    // channels the gap is 5, so the count stays 2.
                    int nextModuleChannelDelta = ((moduleCount + 1) * this.ChannelNumber) - channelNumberDefined;

                    if (nextModuleChannelDelta < minModuleChNumber)
                        moduleCount++;
                }
            }
            catch (Exception ex)
            {
                MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application.ApplicationContext.Logger.Error(ex.Message);
            }

            return moduleCount;
        }

        #endregion


    }
}
