/*
 * Holds a shared string tag name for parameter values.
 */
namespace ALVATRO.Framework.Parameters
{
    public static class ParametersConstants
    {
        public const string ParametersValuesTag = "parametersValues";
    }
}
