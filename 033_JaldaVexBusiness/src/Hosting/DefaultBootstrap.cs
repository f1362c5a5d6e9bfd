using JaldaVex.Business.Interfaces;
using JaldaVex.Business.StateMachines.Configuration;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Hosting;
using ALVATRO.ToolPattern.Unity;
using Microsoft.Practices.Unity;

namespace JaldaVex.Business.Hosting
{
    /// <summary>
    /// Class <see cref="DefaultBootstrap"/> represents the bootstrap of the JaldaVex component library.
    /// </summary>
    internal class DefaultBootstrap : IBootstrap, IConfigure<IUnityContainer>
    {
        /// <summary>
        /// Gets the name of the component library.
        /// </summary>
        /// <value>The name of the JaldaVex component library.</value>
        public string ComponentName
        {
            get
            {
                return "JaldaVex";
            }
        }

        /// <summary>
        /// Method <see cref="IConfigure{IUnityContainer}.Configure"/> that configures the bootstrap of the component library.
        /// </summary>
        /// <param name="container">Instance of the <see cref="IUnityContainer"/> interface.</param>
        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            Configure(container);
        }

        /// <summary>
        /// Method <see cref="Configure(IUnityContainer)"/> that actually configures the bootstrap of the component library.
        /// </summary>
        /// <param name="container">The instance of the <see cref="IUnityContainer"/> interface.</param>
        private static void Configure(IUnityContainer container)
        {
            ConfigureStateMachines(container);
        }

        /// <summary>
        /// Method <see cref="ConfigureStateMachines(IUnityContainer)"/> that configures the <see cref="JaldaVex.Business.StateMachines.Configuration.StateMachinesConfiguration"/>.
        /// </summary>
        /// <param name="container">The instance of the <see cref="IUnityContainer"/> interface.</param>
        private static void ConfigureStateMachines(IUnityContainer container)
        {
            // Registered as a singleton before resolving, so the configuration built here is the
            // one later requests receive.
            container.RegisterSingleton<IStateMachinesConfiguration, StateMachinesConfiguration>();

            IStateMachinesConfiguration stateMachinesConfiguration = container.Resolve<IStateMachinesConfiguration>();
            // State machines are created at bootstrap time, so configuration errors surface when
            // the library starts.
            stateMachinesConfiguration.CreateStateMachines(container);
        }
    }
}
