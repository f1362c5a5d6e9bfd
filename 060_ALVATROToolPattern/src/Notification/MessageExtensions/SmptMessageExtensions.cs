/*
 * Writes the header entries SMTP notifiers read: recipient address, topic, HTML flag, attachments
 * and target notifier category. Each public method checks its arguments and stores values by
 * indexer assignment, so calling it again overwrites earlier values instead of failing.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ALVATRO.ToolPattern.Notification;
using ALVATRO.ToolPattern.Notification.Notifiers;

namespace ALVATRO.ToolPattern.Notification.MessageExtensions
{
        /// <summary>
        /// Provides extension methods which add SMTP headers, attachments and notifier category to a message.
        /// </summary>
    public static class SmptMessageExtensions
    {
        /// <summary>
        /// smtp_address is still written, as null; SmtpAddressedNotifier ignores it and uses its
        /// configured recipient.
        /// </summary>
        public static void AddSmtpHeader(this Message message, string topic)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            message.AddSmtpHeaderCore(null, topic, false);
        }

        public static void AddSmtpHeader(this Message message, string smtpAddress, string topic)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            Requires.NotNullOrEmpty(smtpAddress, "smtpAddress");
            message.AddSmtpHeaderCore(smtpAddress, topic, false);
        }

        public static void AddSmtpHeader(this Message message, string topic, bool isBodyHtml)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            message.AddSmtpHeaderCore(null, topic, isBodyHtml);
        }

        public static void AddSmtpHeader(this Message message, string smtpAddress, string topic, bool isBodyHtml)
        {
            Requires.NotNullOrEmpty(topic, "topic");
            Requires.NotNullOrEmpty(smtpAddress, "smtpAddress");
            message.AddSmtpHeaderCore(smtpAddress, topic, isBodyHtml);
        }

        /// <summary>
        /// The enumerable is stored as given and enumerated only when the mail is built, so its
        /// streams must stay open until sending.
        /// </summary>
        public static void AddSmtpAttachments(this Message message, IEnumerable<BinaryContent> attachments)
        {
            Requires.NotNull(attachments, "attachments");
            message.Header["smtp_attachment"] = attachments;
        }

        public static void AddSmtpNotifierCategory(this Message message, string category)
        {
            Requires.NotNullOrEmpty (category, "category");
            message.Header["smtp_notifier"] = category;
        }

        private static void AddSmtpHeaderCore(this Message message, string smtpAddress, string topic, bool isBodyHtml)
        {
            // A null or empty address skips validation; a non-empty one must match
            // Messages.EmailFormatValidation or an argument exception is thrown before any header
            // is written.
            if (!string.IsNullOrEmpty (smtpAddress))
            {
              var mailRegEx = new Regex (Messages.EmailFormatValidation);

              if (!mailRegEx.IsMatch (smtpAddress))
              {
                throw ExceptionBuilder.ArgumentNotValid ("smtpAddress", Messages.SmtpAddressWrongFormat, smtpAddress);
              }
            }

            message.Header["smtp_address"] = smtpAddress;
            message.Header["smtp_topic"] = topic;
            message.Header["smtp_htmlbody"] = isBodyHtml;
        }
    }
}
