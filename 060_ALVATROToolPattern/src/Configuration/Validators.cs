using System.Configuration;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Shared validators for configuration properties. The validators keep no state, so one
    /// instance of each serves every property.
    /// </summary>
    public static class Validators
    {
        /// <summary>
        /// Rejects empty and white-space strings; see <see cref="NonEmptyStringValidator"/>.
        /// </summary>
        public static readonly ConfigurationValidatorBase NonEmptyString = new NonEmptyStringValidator();
    }
}
