namespace ALVATRO.GraphicalToolbox.Troubleshooting.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Exceptions;
    using ALVATRO.GraphicalToolbox.Troubleshooting.Configuration;
    using ALVATRO.ToolPattern;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provides logging files as a data context.
    /// </summary>
    public class LoggingDataProvider : IDataContentProvider
    {
        #region fields

        /// <summary>
        /// Every file goes under ApplicationLogs in the archive, whatever its source folder. Files
        /// with equal names from two providers therefore share one part URI.
        /// </summary>
        private const string SubFolderName = @"ApplicationLogs";

        private readonly string source;

        #endregion

        #region IDataContentProvider Members

        private readonly string name;
        /// <summary>
        /// Gets the name of the provider.
        /// </summary>
        /// <value>
        /// The name of the provider.
        /// </value>
        public string Name
        {
            get { return name; }
        }

        #endregion        

        #region ctor

        /// <summary>
        /// Initializes a new instance of the LoggingDataProvider class.
        /// </summary>
        /// <param name="configuration">
        ///  Provider configuration.
        /// </param>
        public LoggingDataProvider(ILoggingProviderConfiguration configuration)
        {
            Requires.NotNull(configuration, "configuration");

            this.name = configuration.Name;

            // If a path is rooted, use the path 

            // if not add a current working directory and asumes its relative path.
            this.source = Path.IsPathRooted(configuration.Source) ? configuration.Source : Path.Combine(Environment.CurrentDirectory, configuration.Source);
        }
        #endregion

        #region implementation
        /// <summary>
        /// Creates data context that represents list of file need to be sent.
        /// </summary>
        /// <returns>
        /// The data context that represents list of file need to be sent.
        /// </returns>
        [SuppressMessage("Microsoft.Design",  "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Wraps all exceptions that can ocour during enumerating files.")]
        public IEnumerable<IDataContext> GetDataContexts()
        {            
            var dataContexts = new List<IDataContext>();

            // Any failure, such as a missing directory from GetFiles, is wrapped in
            // DataContentProviderException. DataContentService catches that type and reports it
            // through OnError.
            try
            {         
                // Source may name one file, giving exactly one context, or a directory.
                if (File.Exists(this.source))
                {
                    var fileName = Path.GetFileName(this.source);
                    dataContexts.Add(new FileDataContext(this.source, new Uri(Path.Combine(SubFolderName, fileName), UriKind.Relative), this));                    

                    return dataContexts;
                }

                // Only the top-level files of the directory are taken, of any type; subdirectories
                // are not searched.
                foreach (FileInfo file in GetFileList(this.source))
                {
                    dataContexts.Add(new FileDataContext(file.FullName, new Uri(Path.Combine(SubFolderName, file.Name), UriKind.Relative), this));
                }

                return dataContexts;
            }
            catch (Exception e)
            {
                // Exceptions occurred in internal provider should be catched by registered services
                throw new DataContentProviderException(e);
            }
        }
        #endregion
        #region Private members
        private static FileInfo[] GetFileList(string location)
        {
            var di = new DirectoryInfo(location);

            return di.GetFiles();
        }

        #endregion
    }
}
