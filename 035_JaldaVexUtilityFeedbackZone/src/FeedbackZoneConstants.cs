/*
 * Holds the shared names of the feedback zone: three message category names, which
 * ErrorModelView's visibility setters add to or remove from its hidden category list, plus command
 * and event identifiers.
 */
namespace JaldaVex.Utility.FeedbackZone
{
    /// <summary>
    /// Constants of the FeedbackZone.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1053:StaticHolderTypesShouldNotHaveConstructors",
        Justification = "Only constant definition")]
    public class FeedbackZoneConstants
    {
        /// <summary>
        /// A visibility setter only acts when its value really changes, so hiding adds this name
        /// once and showing removes it, and the hidden list never repeats a category.
        /// </summary>
        public const string ErrorCategory = "Error";
        public const string WarningCategory = "Warning";
        /// <summary>
        /// Being static readonly rather than const, this value is read at run time and cannot serve
        /// as a switch case label or attribute argument.
        /// </summary>
        public static readonly string InformationCategory = "Information";

        // DTM & DD UserControl References
        public const string FindTextCommand = "FindText";
        public const string ClearOutputCommand = "ClearOutput";
        public const string WrapOutputCommand = "WrapOutput";
        public const string PrevMessageCommand = "PrevMessage";
        public const string NextMessageCommand = "NextMessage";
        public const string SelectBufferCommand = "SelectBuffer";
        public const string RefreshBufferListCommand = "RefreshBufferList";

        // ErrorModelView References
        public const string GotoSourceCommand = "GotoSource";
        public const string ToggleErrorsCommand = "ToggleErrors";
        public const string ToggleWarningsCommand = "ToggleWarnings";
        public const string ToggleInformationsCommand = "ToggleInformations";

        // DTM & DD ViewModel References
        public const string InternalGotoSourceEvent = "InternalGotoSourceEvent";
    }
}
