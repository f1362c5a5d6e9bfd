// Stand-in for Infragistics.Windows.Controls.ICondition and ConditionEvaluationContext (Infragistics WPF data
// presenter filtering; not served by the package registry), written for this project with only the members
// JaldaVex (034) implements: a record filter condition tested against a cell value.
namespace Infragistics.Windows.Controls
{
    public interface ICondition
    {
        bool IsMatch(object value, ConditionEvaluationContext context);
    }

    /// <summary>What the grid knows of the value being filtered; the conditions of this project read none of it.</summary>
    public abstract class ConditionEvaluationContext
    {
        public abstract object CurrentValue { get; }
    }
}
