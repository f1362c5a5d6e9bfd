/*
 * Holds five constant string keys, each naming one troubleshooting settings group, such as FTP,
 * SMTP or recipient groups. Because they are const, each value is compiled into every assembly
 * that uses it. Changing a value therefore needs those callers rebuilt, or they keep the old key.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Configuration
{
    public static class ParameterNames
    {
        public const string DataContentServiceSettings = "http://zallanex-electric.com/parameters/general/troubleshooting/datacontentservice";
        public const string FtpSettings = "http://zallanex-electric.com/parameters/general/troubleshooting/ftpsettings";
        public const string SmtpSettings = "http://zallanex-electric.com/parameters/general/troubleshooting/smtpsettings";
        public const string RecipientGroupsSettings = "http://zallanex-electric.com/parameters/general/troubleshooting/recipientgroupssettings";
        public const string ReportNotifierSettings = "http://zallanex-electric.com/parameters/general/troubleshooting/reportnotifiersettings";
    }
}
