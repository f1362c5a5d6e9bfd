/*
 * State machine for the builder's default states and triggers over its settings and data models.
 * Most scenario steps pass straight to the base class. open_ui first parses a screen name from its
 * arguments, and close clears the project path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Core.Model;
using MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers;
using MELSALIO.PSxBuilder.Data;
using MELSALIO.PSxBuilder.Interface.External;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;


namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.StateMachine
{
    public class PSxBuilderStateMachine : StateMachineBase<DefaultState,
                                                         DefaultTrigger,
                                                         PSxBuilderSettingsSerializableModel,
                                                         PSxBuilderDataSerializableModel,
                                                         IPSxBuilderScreenController>
    {
        /// <summary>
        /// Set only by open_ui; left unchanged when no screen name is given.
        /// </summary>
        private EGUIEditor _currentGUI;
        public string ProjectPath
        {
            get;
            set;
        }

        public string ProjectName
        {
            get;
            set;
        }

        public PSxBuilderStateMachine(ISingleScreenController<DefaultState, DefaultTrigger,
                                                       PSxBuilderSettingsSerializableModel,
                                                       PSxBuilderDataSerializableModel, IPSxBuilderScreenController> controller,
            DefaultState InitialState = DefaultState.NONE)

               : base(controller, InitialState)
        {
            // Runs during construction, after the base has stored the controller and initial
            // state.
            InitStateMachine();
        }

        /// <summary>
        /// init, open and save add nothing to the base behaviour.
        /// </summary>
        protected override bool init(Dictionary<string, object> args)
        {
            return base.init(args);
        }
        protected override bool open(Dictionary<string, object> args)
        {
            return base.open(args);
        }

        protected override bool save(Dictionary<string, object> args)
        {
            return base.save(args);
        }

        /// <summary>
        /// When args is non-null it must contain the screen-name key, since the dictionary indexer
        /// throws KeyNotFoundException for a missing key before the try below. A value that is not
        /// a string becomes null.
        /// </summary>
        protected override bool open_ui(Dictionary<string, object> args)
        {
            //open UI scenario
            string screenParam = null; // string is used instead of the EGUIEditor enum => enum must be parsed !
            if (args != null)
            {
                screenParam = args[Constants.SCREEN_NAME_PARAMETER] as string;
            }

            try
            {
				// Enum.Parse is case-sensitive here and also accepts numeric strings; a name
				// matching no member throws, and the catch then returns false without calling the
				// base.
				if (screenParam != null)
					_currentGUI = (EGUIEditor)Enum.Parse(typeof(EGUIEditor), screenParam);
			}
			catch
			{
			    return false;
			}

			

            // Reached with a parsed screen or with no screen name at all.
            return base.open_ui(args);
        }


        protected override bool close(Dictionary<string, object> args)
        {
            // Cleared before the base close runs; ProjectName is kept.
            ProjectPath = null;
            return base.close(args);
        }
    }
}
