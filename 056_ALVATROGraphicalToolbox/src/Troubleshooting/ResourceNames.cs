namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    /// <summary>
    /// Troubleshooting resource names.
    /// </summary>
    public static class ResourceNames
    {
        /// <summary>
        /// Resource key.
        /// </summary>
        public const string ResourceKey = "http://zallanex-electric.com/graphicaltoolbox/troubleshooting/workitemresources";

        /// <summary>
        /// Ask for notification action message.
        /// </summary>
        public const string AskForNotifyActionMessage = "AskForNotifyActionMessage";
        
        /// <summary>
        /// Dialog label.
        /// </summary>
        public const string DialogLabel = "DialogLabel";

        /// <summary>
        /// Ask for report deletion.
        /// </summary>
        public const string AskForReportDeletion = "AskForReportDeletion";
        
        /// <summary>
        /// Notify about troubleshooting export error.
        /// </summary>
        public const string NotifyAboutExportError = "NotifyAboutExportError";
        
        /// <summary>
        /// The troubleshooting report mas successfuly exported.
        /// </summary>
        public const string ReportExportedSuccessfuly = "ReportExportedSuccessfuly";
                
        /// <summary>
        /// Notify about error during sending troubleshooting.
        /// </summary>
        public const string NotifyAboutSendError = "NotifyAboutSendError";

        /// <summary>
        /// The troubleshooting report has been successfuly sent.
        /// </summary>
        public const string ReportSentSuccessfuly = "ReportSentSuccessfuly";
        
        /// <summary>
        /// No reports has been selected.
        /// </summary>
        public const string NoReportsHaveBeenSelected = "NoReportsHaveBeenSelected";
    }
}
