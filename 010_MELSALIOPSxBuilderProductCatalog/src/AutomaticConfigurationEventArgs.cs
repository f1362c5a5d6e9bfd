/*
 * Carries a control unit configuration and an optional file path as event data, both readonly
 * fields set by the constructor; FilePath stays null when callers omit it.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog
{
    public class AutomaticConfigurationEventArgs : IEventArgs
    {
        #region Ctor

        public AutomaticConfigurationEventArgs(
            IControlUnitConfiguration automaticConfiguration,
            string filePath = null)
        {
            AutomaticConfiguration = automaticConfiguration;
            FilePath = filePath;
        }

        #endregion

        public readonly IControlUnitConfiguration AutomaticConfiguration;
        public readonly string FilePath;
    }
}
