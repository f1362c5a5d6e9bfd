/*
 * Keeps the configured scope priority strategies by name and tracks which one is current. It
 * starts from the configured default strategy, and callers can switch to another strategy by name
 * later.
 */
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.Framework.Parameters.Configuration;

namespace ALVATRO.Framework.Parameters.DomainModel
{
    public class ScopePriorityStrategyLocator : IScopePriorityStrategyLocator
    {
        /// <summary>
        /// Keyed by each strategy's Name, built once in the constructor and never changed
        /// afterwards.
        /// </summary>
        private IDictionary<string, IScopePriorityStrategy> priorityStrategies;

        private IScopePriorityStrategy _currentScopePriorityStrategy;
        public IScopePriorityStrategy CurrentScopePriorityStrategy
        {
            get { return _currentScopePriorityStrategy; }
            set
            {
                // No check is made here, so a null or a strategy that is not in the dictionary can
                // be assigned directly.
                _currentScopePriorityStrategy = value;
            }
        }

        public ScopePriorityStrategyLocator(IParametersServiceConfiguration parametersConfiguration)
        {
            Requires.NotNull(parametersConfiguration, "parametersConfiguration");

            // ToDictionary throws on two strategies with the same name or on a null name, so
            // strategy names in the configuration must be unique and set.
            this.priorityStrategies = parametersConfiguration.Strategies.ToDictionary(x => x.Name);

            // The default name must match a configured strategy, or construction fails with
            // KeyNotFoundException.
            CurrentScopePriorityStrategy = priorityStrategies[parametersConfiguration.DefaultStrategyName];
        }

        /// <summary>
        /// Allows changing the current <see cref="IScopePriorityStrategy"/> based on a
        /// <paramref name="strategyName"/> parameter.
        /// </summary>
        /// <param name="strategyName">The name of the strategy to be used.</param>
        public void SetCurrentScopePriorityStrategyByName(string strategyName)
        {
            Requires.NotNullOrEmpty(strategyName, "strategyName");

            // An unknown name throws KeyNotFoundException and leaves the current strategy
            // unchanged.
            CurrentScopePriorityStrategy = priorityStrategies[strategyName];
        }
    }
}
