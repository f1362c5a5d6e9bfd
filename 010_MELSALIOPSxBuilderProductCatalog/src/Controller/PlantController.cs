using System;
using System.Linq;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.ProductCatalog.Plant;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    /// <summary>
    /// This controller handle all Plant scope rules
    /// </summary>
    public class PlantController : GenerationControllerBase<IPlant>
    {
        /// <summary>
        /// Use control unit with the given name, named context for further scope
        /// </summary>
        public const string USING_CONTROL_UNIT_X = "Using ControlUnit '([\\/\\w\\s-_;,.#]*)'";

        /// <summary>
        /// Create a control unit with the given name, named context for further scope
        /// </summary>
        public const string CREATE_CONTROL_UNIT_WITH_NAME = "Create ControlUnit '([\\/\\w\\s-_;,.#]*)'";




        /// <summary>
        /// Add a control unit with the given name to the plant & continue on new scope
        /// </summary>
        [Matches(CREATE_CONTROL_UNIT_WITH_NAME)]
        public bool Create(string name, Func<IControlUnit, bool> proceed)
        {
            try
            {
                // Starts out true; nested rules may set it to false, and it is combined into the
                // final result.
                Context[CONTEXT_GLOBAL_RESULT] = true;
                var controlUnit = new ControlUnitDataModel
                {
                    Name = name,
                    AutomaticConfiguration = new ControlUnitConfigurationModel(false),
                };
                Scope.ControlUnits.Add(controlUnit);

                // The counts store is created once and then reused by later control units in the
                // same context.
                var channelCountByArea = Context.Get<CountByReferenceBySegmentByCategoryByGroupByArea>(CONTEXT_OUTPUT_CHANNEL_COUNTS);
                if (channelCountByArea == null)
                {
                    channelCountByArea = new CountByReferenceBySegmentByCategoryByGroupByArea();
                    Context[CONTEXT_OUTPUT_CHANNEL_COUNTS] = channelCountByArea;
                }

                var result = proceed(controlUnit);

                // Published after proceed so that it refers to the fully built control unit.
                Context[CONTEXT_TOPOLOGY] = controlUnit;
                Attachments[CONTEXT_TOPOLOGY] = controlUnit;

                int minimumdropnumber = 0;
                if (Context.ContainsKey(CONTEXT_MINIMUM_DROP_NUMBER))
                {
                    minimumdropnumber = Context.Get<int>(CONTEXT_MINIMUM_DROP_NUMBER);
                }

                // Any failure here, including the cast to IMXXModule below, is caught and makes
                // the rule return false.
                IModulePackage cpuPackage = GetCpu();

                // If cpu is not selected, we cannot know if number of drops is too high
                if (cpuPackage == null || cpuPackage.Module == null)
                {
                    // Without a CPU module the limit checks are skipped, and only the nested
                    // results count.
                    return result && Context.Get<bool>(CONTEXT_GLOBAL_RESULT);
                }

                IMXXModule cpuModule = (IMXXModule)(cpuPackage.Module);

                var rootResult = controlUnit.IsNumberOfDropsTooHigh(cpuModule, minimumdropnumber);
                result &= rootResult.IsOperationSuccessful;
                if (!rootResult.IsOperationSuccessful)
                {
                    rootResult.Raise();
                }

                // Both the expert and the IO channel checks reach the return value; each failure
                // is also raised.
                result &= ValidateControlUnit(cpuModule, controlUnit).IsOperationSuccessful;
                return result && Context.Get<bool>(CONTEXT_GLOBAL_RESULT);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Validate the control unit on Global Number of Expert and IO Channels
        /// against the selected CPU
        /// </summary>
        /// <param name="cpu">IOModule, AddOn or CommunicationModule</param>
        /// <param name="controlUnit">selected ControlUnit</param>
        /// <returns>the expert channel result if it failed, else the IO channel result; each raised if not successful</returns>
        private IOperationResult ValidateControlUnit(IModule cpu, IControlUnit controlUnit)
        {
            IOperationResult result = controlUnit.IsGlobalNumberOfExpertChannelsTooHigh(cpu);

            if (!result.IsOperationSuccessful)
            {
                result.Raise();
            }

            IOperationResult ioResult = controlUnit.IsGlobalNumberOfIoChannelsTooHigh(cpu);

            if (!ioResult.IsOperationSuccessful)
            {
                ioResult.Raise();
            }

            return result.IsOperationSuccessful ? ioResult : result;
        }

        /// <summary>
        /// Find the current ControlUnit depending on its name
        /// </summary>
        /// <param name="name">Control unit name</param>
        [Matches(USING_CONTROL_UNIT_X)]
        public bool Using(string name, Func<IControlUnit, bool> proceed)
        {
            try
            {
                // An unknown name gives null, which is still passed on to the nested rules.
                var controlUnit = Scope.ControlUnits.FirstOrDefault(cu => cu.Name == name);
                Context[CONTEXT_CONTROL_UNIT] = controlUnit;
                return proceed(controlUnit);
            }
            catch
            {
                return true;
            }
        }
    }
}
