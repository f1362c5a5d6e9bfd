using ALVATRO.ToolPattern.Modularity;

namespace MELSALIO.PSxBuilder.Core
{
    /// <summary>
    /// Module entry point; it adds nothing to the base module.
    /// </summary>
    public class PSxBuilderModule : Module
    {
        #region Methods

        /// <summary>
        /// PSxBuilder module constructor
        /// </summary>
        /// <param name="context">Module context</param>
        public PSxBuilderModule(ModuleContext context)
            : base(context)
        {
        }
        #endregion
    }
}
