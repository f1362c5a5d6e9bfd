// Stand-in for Microsoft.Practices.Unity (the outside DI library), written for this project:
// the stages of the build chain, in the order they run.
namespace Microsoft.Practices.Unity.ObjectBuilder
{
    public enum UnityBuildStage
    {
        /// <summary>Before anything else (e.g. moving the build to another thread).</summary>
        Setup,

        /// <summary>Built in: replaces the build key by its registered mapping.</summary>
        TypeMapping,

        /// <summary>Built in: returns a stored instance (singleton etc.), or stores the new one afterwards.</summary>
        Lifetime,

        /// <summary>Built in: runs the build plan (a registered IBuildPlanPolicy or the constructor plan).</summary>
        Creation,

        /// <summary>After the object exists.</summary>
        Initialization,
    }
}
