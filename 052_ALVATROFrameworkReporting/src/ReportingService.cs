/*
 * Drives the rendering engine: a template given as a stream or a file path, an XML data stream and
 * a parameter dictionary become a rendered document written to an output stream. Both public
 * overloads wrap the template in a small factory and meet in one private method. That method
 * copies the dictionary entries onto the engine's rendering parameters by reflection, then sets
 * the base URL, template and output format, and runs a new engine for each call. The license key
 * is set once, in the static constructor, before any instance is used.
 */
namespace ALVATRO.Framework.Reporting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using global::ALVATRO.ToolPattern;
    using global::ALVATRO.ToolPattern.Logging;
    using global::ALVATRO.ToolPattern.Reporting;
    using global::Ecrion.Ultrascale;

    public class ReportingService : IReportingService
    {
        static ReportingService()
        {
            // Runs once per application domain, before the first use of this class.
            Settings.LicenseKey = Messages.LicenseKey;
        }

        public void Render(Stream templateStream, Stream dataStream, String baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<String, Object> parameters)
        {
            Requires.NotNull(templateStream, "templateStream");

            Render(new StreamTemplateFactory(templateStream), dataStream, baseUrl, outputFormat, outputStream, parameters);
        }

        public void Render(String templateFilePath, Stream dataStream, String baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<String, Object> parameters)
        {
            Requires.NotNullOrEmpty(templateFilePath, "templateFilePath");

            Render(new FileTemplateFactory(templateFilePath), dataStream, baseUrl, outputFormat, outputStream, parameters);
        }

        private void Render(TemplateFactory factory, Stream dataStream, String baseUrl, OutputFormat outputFormat, Stream outputStream, IDictionary<String, Object> parameters)
        {
            Requires.NotNull(dataStream, "dataStream");
            Requires.NotNull(outputStream, "outputStream");

            RenderingParameters renderingParameters = new RenderingParameters();
            Hashtable xslParams = null;
            if (parameters != null && parameters.Count > 0)
            {
                // A copy of the keys, so "XslParams" can be taken out without touching the
                // caller's dictionary.
                List<String> keys = new List<String>(parameters.Keys);

                Object value;
                // XslParams is not a rendering field; it goes to the template as XSLT parameters
                // and must be a Hashtable. A null value is ignored and leaves no XSLT parameters.
                if (keys.Remove("XslParams") && parameters.TryGetValue("XslParams", out value) && value != null)
                {
                    xslParams = value as Hashtable;
                    if (xslParams == null)
                    {
                        throw ExceptionBuilder.ArgumentNotValid("parameters", Messages.ParameterType, "XslParams", typeof(Hashtable));
                    }
                }

                if (keys.Count > 0)
                {
                    Type parametersType = typeof(RenderingParameters);

                    foreach (String field in keys)
                    {
                        // Every other key must name a public field of RenderingParameters, matched
                        // case-sensitively; unknown names are logged as warnings and skipped
                        // rather than rejected.
                        FieldInfo fieldInfo = parametersType.GetField(field);
                        if (fieldInfo == null)
                        {
                            Logger.Warning(11u, String.Format(Messages.FieldNotFound, field, parametersType), "");
                            continue;
                        }

                        if (parameters.TryGetValue(field, out value))
                        {
                            Type fieldType = fieldInfo.FieldType;
                            // Null is accepted only for reference and interface fields. A null for
                            // a value-type field, or a value of the wrong type, reaches the throw
                            // below; for example, an Int32 value for a String field throws.
                            if (value == null)
                            {
                                if (fieldType.IsClass || fieldType.IsInterface)
                                {
                                    fieldInfo.SetValue(renderingParameters, null);
                                    continue;
                                }
                            }
                            if (value != null && fieldType.IsAssignableFrom(value.GetType()))
                            {
                                fieldInfo.SetValue(renderingParameters, value);
                                continue;
                            }

                            throw ExceptionBuilder.ArgumentNotValid("parameters", Messages.ParameterType, field, fieldType);
                        }
                    }
                }
            }

            // These are set after the loop, so any values given for them in the dictionary never
            // survive.
            renderingParameters.BaseUrl = baseUrl;

            renderingParameters.Template = factory.Create(xslParams);

            renderingParameters.OutputFormat = Convert(outputFormat);

            IDataSource dataSource = new XmlDataSource(dataStream, Engine.InputFormat.NoInputFormat);
            Engine engine = new Engine();
            engine.Render(dataSource, outputStream, renderingParameters);
        }

        private static Engine.OutputFormat Convert(OutputFormat outputFormat)
        {
            // DocX maps to the engine's RTF output; any value not listed here throws
            // NotImplemented.
            switch (outputFormat)
            {
                case OutputFormat.PDF:
                    return Engine.OutputFormat.PDF;
                case OutputFormat.Excel:
                    return Engine.OutputFormat.XLS;
                case OutputFormat.DocX:
                    return Engine.OutputFormat.RTF;
                default:
                    throw ExceptionBuilder.NotImplemented();
            }
        }

        /// <summary>
        /// Delays building the template until the XSLT parameters are known, so one private Render
        /// serves both template sources.
        /// </summary>
        private abstract class TemplateFactory
        {
            internal abstract DocumentTemplate Create(Hashtable parameters);
        }

        private class StreamTemplateFactory : TemplateFactory
        {
            private readonly Stream stream;
            
            internal StreamTemplateFactory(Stream stream)
            {
                this.stream = stream;
            }

            internal override DocumentTemplate Create(Hashtable parameters)
            {
                // Reads the template from the stream given to the constructor; this class does not
                // dispose that stream.
                return new LocalDocumentTemplate(this.stream, parameters, Engine.XsltEngine.UltrascaleXslt10, null, null);
            }
        }

        private class FileTemplateFactory : TemplateFactory
        {
            private readonly String path;

            internal FileTemplateFactory(String path)
            {
                this.path = path;
            }

            internal override DocumentTemplate Create(Hashtable parameters)
            {
                return new LocalDocumentTemplate(this.path, parameters, Engine.XsltEngine.UltrascaleXslt10);
            }
        }
    }
}
