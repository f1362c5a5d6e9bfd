// Stand-in for the Infragistics WPF controls (outside library), written for this project:
// the filter condition contract of the data tree and grid. A condition decides whether a value
// matches; the control asks it with a context describing the value being evaluated.
namespace Infragistics.Windows.Controls
{
    /// <summary>A filter condition.</summary>
    public interface ICondition
    {
        /// <summary>Returns whether <paramref name="value"/> meets the condition.</summary>
        bool IsMatch(object value, ConditionEvaluationContext context);
    }

    /// <summary>Describes the evaluation a condition is asked for.</summary>
    public class ConditionEvaluationContext
    {
    }
}
