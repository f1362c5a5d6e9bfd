using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Threading;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Workbench.App
{
    /// <summary>
    /// The program's environment: its name, version and maker from the Application* settings (else from the
    /// program's assembly), and its folders under the system's common, per-user and temporary folders, each named
    /// by maker and program and made on first use.
    /// </summary>
    public class ProgramEnvironment : IEnvironment
    {
        private readonly NameValueCollection installParams = new NameValueCollection();
        private readonly IDictionary<string, object> session = new Dictionary<string, object>();

        public string ApplicationName
        {
            get { return AppSettings.Current.Application.Name ?? ProgramAssembly.GetName().Name; }
        }

        public string ApplicationVersion
        {
            get { return AppSettings.Current.Application.Version ?? ProgramAssembly.GetName().Version.ToString(); }
        }

        public string ApplicationManufacturer
        {
            get { return AppSettings.Current.Application.Manufacturer ?? string.Empty; }
        }

        public string BaseDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Holds the parameters file of the program (user and machine scopes).
        /// </summary>
        public string CommonApplicationDataPath
        {
            get { return this.Folder(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), true); }
        }

        public string UserSettingsPath
        {
            get { return this.Folder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), true); }
        }

        public string UserMyDocumentsPath
        {
            get { return this.Folder(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), false); }
        }

        public string TemporaryFilesPath
        {
            get { return this.Folder(Path.GetTempPath(), false); }
        }

        /// <summary>
        /// The program is deployed without installation parameters: the collection is empty.
        /// </summary>
        public NameValueCollection InstallParams
        {
            get { return this.installParams; }
        }

        public IDictionary<string, object> Session
        {
            get { return this.session; }
        }

        public string GenerateTemporaryFolder()
        {
            string name = string.Format("{0}_{1}_{2}_{3:N}", this.ApplicationName, AppDomain.CurrentDomain.Id, Thread.CurrentThread.ManagedThreadId, Guid.NewGuid());
            return Path.Combine(this.TemporaryFilesPath, name);
        }

        private static Assembly ProgramAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? typeof(ProgramEnvironment).Assembly; }
        }

        /// <summary>
        /// The program's folder under <paramref name="root"/>: root\maker\program (the maker only when known and
        /// <paramref name="withManufacturer"/>); made when missing.
        /// </summary>
        private string Folder(string root, bool withManufacturer)
        {
            string manufacturer = this.ApplicationManufacturer;
            string path = withManufacturer && !string.IsNullOrEmpty(manufacturer)
                ? Path.Combine(root, manufacturer, this.ApplicationName)
                : Path.Combine(root, this.ApplicationName);

            Directory.CreateDirectory(path);
            return path;
        }
    }
}
