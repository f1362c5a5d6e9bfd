using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.Model
{
    /// <summary>
    /// This class provides the Options Model.
    /// </summary>
    public class OptionsModel : IOldModel
    {
        private readonly object _fileLock = new object();

        /// <summary>
        /// The Data Model.
        /// </summary>
        public Interface.Internal.IOptions DataModel = null;

        /// <summary>
        /// The init.
        /// </summary>
        /// <param name="configurationFileName">
        /// The configuration file name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Init(string configurationFileName = null)
        {
            // Nothing is set up; the result is always true.
            return true;
        }

        /// <summary>
        /// Load to file.
        /// </summary>
        /// <param name="fileName">
        /// The file Name.
        /// </param>
        /// <returns>
        /// Success flag.
        /// </returns>
        public bool Load(string fileName)
        {
            // The lock is per instance, so a Load and a Save on the same model never overlap; the
            // second waits for the first.
            lock (_fileLock)
            {
                // The model is cleared before reading, so a failed load leaves DataModel null and
                // a later Save returns false instead of writing stale options.
                if (DataModel != null)
                {
                    DataModel = null;
                }

                try
                {
                    XmlSerializer serializer = null;

                    try
                    {
                        serializer = new XmlSerializer(typeof (Options));
                        using (XmlReader reader = XmlReader.Create(fileName))
                        {
                            DataModel = (Options) serializer.Deserialize(reader);
                            // Returning inside the using block still disposes the reader before
                            // the lock is released.
                            return true;
                        }
                    }
                    catch
                    {
                        // This catch takes every exception from creating the serializer, opening
                        // the file or deserializing, so the outer handler only sees exceptions
                        // thrown while the event itself is raised.
                        new BuilderEvent("Cannot deserialize Options.xml").Raise();
                    }
                }
                catch (Exception exception)
                {
                    ApplicationContext.Logger.Error(exception.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Save to file.
        /// </summary>
        /// <param name="fileName">
        /// The file Name.
        /// </param>
        /// <returns>
        /// Success flag.
        /// </returns>
        public bool Save(string fileName)
        {
            lock (_fileLock)
            {
                if (DataModel == null)
                {
                    return false;
                }

                try
                {
                    // The version is stamped on the in-memory model before writing, so it stays
                    // changed even if the write then fails.
                    DataModel.Version = Constants.XML_VERSION_01_00;
                    XmlSerializer serializer = new XmlSerializer(typeof(Options));
                    // XmlWriter.Create replaces any existing file at this path; indentation keeps
                    // the output readable.
                    using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
                    {
                        serializer.Serialize(writer, DataModel);
                    }

                    return true;
                }
                catch (Exception exception)
                {
                    ApplicationContext.Logger.Error(exception.Message);
                }

                return false;
            }
        }

        /// <summary>
        /// Generate the target file.
        /// </summary>
        /// <param name="fileName">
        /// The target file Name.
        /// </param>
        /// <returns>
        /// Success flag.
        /// </returns>
        public bool Generate(string fileName)
        {
            // No target file is written; the result is always true.
            return true;
        }
    }
}
