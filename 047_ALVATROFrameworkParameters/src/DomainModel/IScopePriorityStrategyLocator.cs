/*
 * Keeps the current scope priority strategy and lets callers switch it by strategy name.
 */
namespace ALVATRO.Framework.Parameters.DomainModel
{
    public interface IScopePriorityStrategyLocator
    {
        IScopePriorityStrategy CurrentScopePriorityStrategy { get; set; }

        void SetCurrentScopePriorityStrategyByName(string strategyName);
    }
}
