/*
 * Renders reports for the current module into files. A manager hands out disposable contexts, and
 * each context keeps the module's type for looking up embedded templates. Each context also gets a
 * fresh temporary folder, which serves as the working directory and as the engine's base URL.
 * Rendering resolves relative data and output paths against that folder, finds the template as an
 * embedded resource or under the module's Reports folder on disk, and passes everything to the
 * reporting service. Disposing the context deletes the temporary folder.
 */
namespace ALVATRO.Framework.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using global::ALVATRO.ToolPattern;
    using global::ALVATRO.ToolPattern.ComponentModel;
    using global::ALVATRO.ToolPattern.Hosting;
    using global::ALVATRO.ToolPattern.Logging;
    using global::ALVATRO.ToolPattern.Modularity;
    using global::ALVATRO.ToolPattern.Reporting;

    public class ReportingManager : IReportingManager
    {
        /// <summary>
        /// Folder name used both inside embedded resource names and as a subfolder of the module's
        /// base directory on disk.
        /// </summary>
        private const String Folder = "Reports";

        private readonly IModuleHost moduleHost;
        private readonly IEnvironment environment;
        private readonly IReportingService reportingService;

        public ReportingManager(IModuleHost moduleHost, IEnvironment environment, IReportingService reportingService)
        {
            Requires.NotNull(moduleHost, "moduleHost");
            Requires.NotNull(environment, "environment");
            Requires.NotNull(reportingService, "reportingService");

            this.moduleHost = moduleHost;
            this.environment = environment;
            this.reportingService = reportingService;
        }

        public IReportingContext CreateContext()
        {
            // Each call gets its own temporary folder, so contexts don't share working files; the
            // caller must dispose the context to remove that folder.
            return new ReportingContext(this);
        }

        private class ReportingContext : DisposableBase, IReportingContext
        {
            private readonly ReportingManager manager;
            private readonly Type type;

            private readonly String baseUrl;

            public String BaseUrl
            {
                get { return this.baseUrl; }
            }

            internal ReportingContext(ReportingManager manager)
            {
                this.manager = manager;
                // Captured once; templates are later looked up as manifest resources of this
                // type's assembly.
                this.type = this.manager.moduleHost.Module.GetType();

                this.baseUrl = manager.environment.GenerateTemporaryFolder();
            }

            public FileStream CreateFileStream(String fileName)
            {
                Requires.NotNullOrEmpty(fileName, "fileName");

                // Relative names land in the working folder, e.g. "out.pdf" becomes
                // baseUrl\out.pdf; FileMode.Create overwrites an existing file.
                if (!Path.IsPathRooted(fileName))
                {
                    fileName = Path.Combine(baseUrl, fileName);
                }

                return new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            }

            public void Render(String templateFileName, String dataFilePath, OutputFormat outputFormat, String outputFilePath)
            {
                Render(templateFileName, dataFilePath, outputFormat, outputFilePath, null);
            }

            public void Render(String templateFileName, Stream dataStream, OutputFormat outputFormat, String outputFilePath)
            {
                Render(templateFileName, dataStream, outputFormat, outputFilePath, null);
            }

            public void Render(String templateFileName, String dataFilePath, OutputFormat outputFormat, String outputFilePath, IDictionary<String, Object> parameters)
            {
                Requires.NotNullOrEmpty(dataFilePath, "dataFilePath");

                if (!Path.IsPathRooted(dataFilePath))
                {
                    dataFilePath = Path.Combine(baseUrl, dataFilePath);
                }

                // The data file is opened read-only and closed after rendering, whether the inner
                // overload returns or throws.
                using (Stream dataStream = new FileStream(dataFilePath, FileMode.Open, FileAccess.Read))
                {
                    Render(templateFileName, dataStream, outputFormat, outputFilePath, parameters);
                }
            }

            public void Render(String templateFileName, Stream dataStream, OutputFormat outputFormat, String outputFilePath, IDictionary<String, Object> parameters)
            {
                Requires.NotNullOrEmpty(templateFileName, "templateFileName");
                Requires.NotNull(dataStream, "dataStream");

                // The output file is created before the template is looked up, so it exists,
                // possibly empty, even when no template is found and the method throws.
                using (Stream outputStream = CreateFileStream(outputFilePath))
                {
                    using (Stream templateStream = ResourceStream(templateFileName))
                    {
                        if (templateStream != null)
                        {
                            // A zipped resource is extracted into the working folder and its first
                            // .xfd file, from any subfolder, becomes the template. A resource that
                            // is not a zip goes to the engine as a stream.
                            // Template files left in the working folder by earlier renders are
                            // removed so that only this resource's .xfd files can be picked.
                            foreach (string staleFile in Directory.GetFiles(baseUrl, "*.xfd", SearchOption.AllDirectories))
                            {
                                File.Delete(staleFile);
                            }
                            if (ResourceHelper.Unzip(templateStream, baseUrl))
                            {
                                string[] files = Directory.GetFiles(baseUrl, "*.xfd", SearchOption.AllDirectories);
                                // A zip with no .xfd file falls through to the disk lookup below
                                // instead of failing here.
                                if (files.Length > 0)
                                {
                                    this.manager.reportingService.Render(files[0], dataStream, baseUrl, outputFormat, outputStream, parameters);
                                    return;
                                }
                            }
                            else
                            {
                                this.manager.reportingService.Render(templateStream, dataStream, baseUrl, outputFormat, outputStream, parameters);
                                return;
                            }
                        }
                    }

                    {
                        // Reached only when there is no embedded resource or its zip held no .xfd
                        // file; the resource stream is already closed by then.
                        String filePath = FilePath(templateFileName);
                        if (filePath != null)
                        {
                            this.manager.reportingService.Render(filePath, dataStream, baseUrl, outputFormat, outputStream, parameters);
                            return;
                        }
                        throw ExceptionBuilder.ArgumentNotValid("templateFileName", Messages.InvalidTemplateFile, templateFileName);
                    }
                }
            }

            private Stream ResourceStream(String fileName)
            {
                // For example, a module type in namespace A.B and fileName "invoice.zip" give the
                // resource name "A.B.Reports.invoice.zip"; a missing resource yields null.
                return type.Assembly.GetManifestResourceStream(String.Format("{0}.{1}.{2}", type.Namespace, Folder, fileName));
            }

            private String FilePath(String fileName)
            {
                String path = Path.Combine(manager.moduleHost.ModuleManifest.BaseDirectory, Folder);
                if (Directory.Exists(path))
                {
                    // Searches every subfolder of Reports for the exact file name and takes the
                    // first hit. The whole folder containing that hit, subfolders included, is
                    // copied into the working folder, so files beside the template come along and
                    // the template then sits directly in the working folder.
                    String[] files = Directory.GetFiles(path, fileName, SearchOption.AllDirectories);
                    if (files.Length > 0)
                    {
                        String directory = Path.GetDirectoryName(files[0]);

                        ResourceHelper.Copy(directory, baseUrl);

                        return Path.Combine(baseUrl, fileName);
                    }
                }
                // Null when the Reports folder is missing or holds no such file; the caller then
                // throws.
                return null;
            }

            protected override void Dispose(Boolean disposing)
            {
                try
                {
                    // Deletes the working folder recursively; an IOException, such as one caused
                    // by a file still being open, is logged rather than thrown.
                    Directory.Delete(this.baseUrl, true);
                }
                catch (IOException ex)
                {
                    Logger.Error(11u, Messages.CannotRemoveTemp, null, ex);
                }
            }
        }
    }
}
