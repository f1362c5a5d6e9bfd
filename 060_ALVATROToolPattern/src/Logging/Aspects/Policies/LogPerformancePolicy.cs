/*
 * Acts as an interception policy that switches performance sampling on and off and writes
 * snapshots to XML files. The static constructor registers GeneratePerformanceLogFile with
 * PerformanceLogger as a snapshot save action once, however many instances exist. Setting Enabled
 * to true clears the collected samples, and setting it to false saves a snapshot. If the policy is
 * still enabled when the constructing thread's dispatcher shuts down, a snapshot is saved then as
 * well. Matches accepts every call, and the single LogPerformance interceptor passed to the
 * constructor is exposed through Interceptors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows.Threading;
using System.Xml;
using ALVATRO.ToolPattern.Aspects;
using ALVATRO.ToolPattern.Logging.Performance;
using ALVATRO.ToolPattern.Logging.Performance.Data;
using ALVATRO.ToolPattern.Logging.Performance.Snapshot;

namespace ALVATRO.ToolPattern.Logging.Aspects.Policies
{
    /// <summary>Интерсепция PerformanceLogger'а</summary>
    public class LogPerformancePolicy : IInterceptionPolicy
    {
        #region Construction

        /// <summary>
        /// Runs before the first instance is created, so the file writer is registered a single
        /// time per application domain.
        /// </summary>
        static LogPerformancePolicy()
        {
            PerformanceLogger.AddSnapshotSaveAction(GeneratePerformanceLogFile);
        }

        private static void ForceClearSamples()
        {
            PerformanceLogger.Reset();
        }

        private static void ForceSavePerformanceSamples()
        {
            // The file name built in GeneratePerformanceLogFile does not use this snapshot name.
            PerformanceLogger.SaveSnapshot("PerformanceSnapshot");
        }

        /// <summary>
        ///     Метод обработчик события - необходимо сгененрить файл с логом
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Design concern")]
        private static void GeneratePerformanceLogFile(PerformanceSnapshot snapshot)
        {
            try
            {
                // ToFileTimeUtc gives 100-nanosecond ticks since 1601 UTC, so file names sort in
                // time order. Two saves within the same tick would produce the same name.
                string fileName = "PerformanceLog_" + DateTime.Now.ToFileTimeUtc() + ".xml";
                // "logs\" is relative, so the folder is resolved against the process's current
                // directory.
                string path = Path.Combine(DefaultLoggingDirecotry, fileName);
                if (!Directory.Exists(DefaultLoggingDirecotry))
                    Directory.CreateDirectory(DefaultLoggingDirecotry);
                // File.Create creates the file or truncates an existing one.
                using (FileStream fs = File.Create(path))
                {
                    // The writer uses default XmlWriterSettings: UTF-8 and no indentation.
                    XmlWriter writer = XmlWriter.Create(fs);
                    writer.WriteStartDocument();
                    writer.WriteStartElement("records");
                    {
                        // Each record becomes one record element. Its identifying names are
                        // attributes, and its statistics are child elements.
                        foreach (PerformanceLogRecord record in snapshot.GetIterator().GetAllRecords())
                        {
                            writer.WriteStartElement("record");
                            {
                                writer.WriteAttributeString("module", record.ModuleName);
                                writer.WriteAttributeString("type", record.TypeName);
                                writer.WriteAttributeString("method", record.MethodName);
                                writer.WriteAttributeString("target", record.TargetName);

                                writer.WriteStartElement("callcount");
                                // WriteValue writes numbers in XML schema form, independent of the
                                // current culture.
                                writer.WriteValue(record.CallCount);
                                writer.WriteEndElement();

                                writer.WriteStartElement("memoryaverage");
                                writer.WriteValue(record.MemoryAverage);
                                writer.WriteEndElement();

                                writer.WriteStartElement("memorymax");
                                writer.WriteValue(record.MemoryMax);
                                writer.WriteEndElement();

                                writer.WriteStartElement("timeaverage");
                                writer.WriteValue(record.TimeAverage);
                                writer.WriteEndElement();

                                writer.WriteStartElement("timemax");
                                writer.WriteValue(record.TimeMax);
                                writer.WriteEndElement();
                            }
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    // Closing the writer flushes its buffered output into fs before the using
                    // block disposes the stream.
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure while creating the folder, writing the file or iterating the records
                // is logged and swallowed, so a snapshot save does not throw into the caller.
                Logger.Error(LogConstants.LogSource, 0, Messages.FatalErrorPerformanceLogging, 
                             string.Empty, ex);
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        ///     Название политики
        /// </summary>
        public string Name { get; private set; }

        #endregion

        #region Implementation of IInterceptionPolicy

        /// <summary>
        ///     Флаг - включена ли интерсепция
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                // Setting the current value again does nothing: no event is raised and no clear or
                // save happens.
                if (enabled == value)
                    return;

                enabled = value;
                // Listeners are notified before the samples are cleared or saved.
                RaiseChanged();

                if (enabled)
                {
                    // Turning sampling on discards earlier samples so the new session starts
                    // empty. Turning it off saves what was collected.
                    ForceClearSamples();
                }
                else
                {
                    ForceSavePerformanceSamples();
                }
            }
        }

        /// <summary>
        ///     Интерсептеры производительности
        /// </summary>
        public IInterceptor[] Interceptors
        {
            // Returns the internal array itself, not a copy.
            get { return interseptors; }
        }


        /// <summary>
        ///     Событие - фалг интерсепции изменился
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        ///     Определяет стоит-ли применять политику к данному вызову
        /// </summary>
        /// <param name="targetType">Целевой тип</param>
        /// <param name="method">Целевой метод</param>
        public bool Matches(Type targetType, MethodBase method)
        {
            // Applies to every target type and method.
            return true;
        }

        #endregion
        /// <summary>
        /// Relative folder used for all performance log files.
        /// </summary>
        private const string DefaultLoggingDirecotry = @"logs\";

        private readonly IInterceptor[] interseptors;
        /// <summary>
        /// Starts false, so the first switch to true clears the samples.
        /// </summary>
        private bool enabled;

        /// <summary>
        ///     Инициализация нового экземпляра
        /// </summary>
        /// <param name="name">Название интерсепции</param>
        /// <param name="performanceInterseptor">Интерсепция производительности</param>
        public LogPerformancePolicy(string name, LogPerformance performanceInterseptor)
        {
            Requires.NotNullOrEmpty(name, "name");
            Requires.NotNull(performanceInterseptor, "performanceInterseptor");

            Name = name;
            interseptors = new[] {performanceInterseptor};
            // Dispatcher.CurrentDispatcher belongs to the thread running the constructor and is
            // created if that thread has none. The subscription keeps this policy reachable for as
            // long as that dispatcher lives.
            Dispatcher.CurrentDispatcher.ShutdownStarted += OnApplicationShutdown;
        }

        private void RaiseChanged()
        {
            Event.Raise(Changed, this);
        }

        private void OnApplicationShutdown(object sender, EventArgs e)
        {
            // Saves only while still enabled, because switching off has already saved a snapshot.
            if (enabled)
                ForceSavePerformanceSamples();
        }
    }
}
