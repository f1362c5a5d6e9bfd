/*
 * Builds the exceptions of the configuration services without throwing them, formatting a Messages
 * resource with the file or section name as its one argument. Access and read-only failures give a
 * ConfigurationAccessException that also carries the file name. A badly formatted section wraps
 * the exception that exposed it. A duplicate section becomes an InvalidOperationException, and an
 * external section an ArgumentException.
 */
using System;
using System.Configuration;

namespace ALVATRO.Framework.Configuration.Exceptions
{
    /// <summary>
    /// Builds the exceptions of the configuration services with formatted messages, leaving the caller to throw.
    /// </summary>
    internal static class ExceptionFactory
    {
        public static ConfigurationAccessException ConfigFileAccessDenied(string fileName)
        {
            return new ConfigurationAccessException(string.Format(Messages.ConfigFileAccessDenied, fileName), fileName);
        }

        public static ConfigurationAccessException ReadOnlyConfigFile(string fileName)
        {
            return new ConfigurationAccessException(string.Format(Messages.ReadOnlyConfigFile, fileName), fileName);
        }

        public static ConfigurationErrorsException BadFormattedSection(string sectionName, Exception innerException)
        {
            return new ConfigurationErrorsException(string.Format(Messages.BadFormattedSection, sectionName), innerException);
        }

        public static InvalidOperationException SectionAlreadyExists(string sectionName)
        {
            return new InvalidOperationException(string.Format(Messages.SectionAlreadyExists, sectionName));
        }

        public static ArgumentException ExternalSection(string sectionName)
        {
            // The parameter named is section, as in the service methods that take a
            // ConfigurationSection.
            return new ArgumentException(string.Format(Messages.ExternalSection, sectionName), "section");
        }
    }
}
