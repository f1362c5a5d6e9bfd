using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using ALVATRO.ToolPattern.Hosting;

/// <summary>
/// Stands in for the program's environment (ProgramEnvironment, whose common data folder is /usr/share under
/// Mono), rooted in a directory of the test's own. Linked into the test projects that start the framework.
/// </summary>
internal sealed class TestEnvironment : IEnvironment
{
    public TestEnvironment(string directory)
    {
        this.CommonApplicationDataPath = directory;
    }

    public string ApplicationName => "Tests";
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
