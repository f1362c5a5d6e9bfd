using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Hosting;

namespace ALVATRO.Framework.Tests
{
    /// <summary>
    /// The program's environment as the workbench will register it, rooted in a directory of the test's own.
    /// </summary>
    internal sealed class TestEnvironment : IEnvironment
    {
        public TestEnvironment(string directory)
        {
            this.CommonApplicationDataPath = directory;
        }

        public string ApplicationName => "Framework tests";
        public string ApplicationVersion => "1.0";
        public string ApplicationManufacturer => "Tests";
        public string BaseDirectory => AppDomain.CurrentDomain.BaseDirectory;
        public string CommonApplicationDataPath { get; }
        public string UserSettingsPath => this.CommonApplicationDataPath;
        public string UserMyDocumentsPath => this.CommonApplicationDataPath;
        public string TemporaryFilesPath => this.CommonApplicationDataPath;
        public NameValueCollection InstallParams => new NameValueCollection();
        public IDictionary<string, object> Session { get; } = new Dictionary<string, object>();
        public string GenerateTemporaryFolder() => this.CommonApplicationDataPath;
    }
}
