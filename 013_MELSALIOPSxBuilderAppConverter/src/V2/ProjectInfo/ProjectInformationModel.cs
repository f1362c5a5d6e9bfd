/*
 * Keeps the project information model in memory and connects it to the application's event bus.
 * The constructor subscribes handlers for New, Load, Save, ValidateModel and CurrentModel. The
 * Load and Save handlers take a directory from DirectoryEventArgs and call Load or Save on the
 * project information XML file in it, while New loads a default file from the resources path. Load
 * and Save both go through an XmlSerializer for the Settings type and turn any exception into
 * false. After a load or a new project, the model is broadcast in a ModelUpdated notification, and
 * a copy of the document owner taken at load time lets a later save compare authors.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ProjectInfo
{
    public class ProjectInformationModel : IProjectInformationModel, IOldModel
    {
        private EventEnabler _createEvent;
        private EventEnabler _loadEvent;
        private EventEnabler _saveEvent;
        private EventEnabler _validateEvent;
        private EventEnabler _queryEvent;

        /// <summary>
        /// Stays null until a Load succeeds or the DataModel setter assigns it, so every handler
        /// and Save check it before use.
        /// </summary>
        private IProjectInformation _dataModel = null;
        /// <summary>
        /// Holds the owner snapshot taken when a project loads, which OnSaveProjectInfo compares
        /// against the current owner.
        /// </summary>
        private IIdentityCard _lastAuthorIdentity = null;

        #region Constructeur
        public ProjectInformationModel()
        {
            _createEvent = new EventEnabler(new EventPattern(EventType.Action, "New", OnNewProjectInfo, Constants.PSxBuilder_MODULE_NAME));
            // Load and Save each register one pattern for the PSxBuilder module and one for the
            // Converter module, so either module can trigger them; New and ValidateModel answer
            // PSxBuilder only, and the query pattern is built without a module name.
            _loadEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Load", OnLoadProjectInfo, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(EventType.Action, "Load", OnLoadProjectInfo, Constants.Converter_MODULE_NAME));
            _saveEvent = new EventEnabler(
                new EventPattern(EventType.Action, "Save", OnSaveProjectInfo, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(EventType.Action, "Save", OnSaveProjectInfo, Constants.Converter_MODULE_NAME));
            _validateEvent = new EventEnabler(new EventPattern(EventType.Action, "ValidateModel", OnValidateProjectInfo, Constants.PSxBuilder_MODULE_NAME));
            _queryEvent = new EventEnabler(new EventPattern(EventType.Query, "CurrentModel", OnQueryModel));

            // Subscribing in the constructor makes the handlers live as soon as the object exists,
            // so ApplicationContext.EventManager must already be set up before construction.
            ApplicationContext.EventManager.Subscribe(_createEvent);
            ApplicationContext.EventManager.Subscribe(_loadEvent);
            ApplicationContext.EventManager.Subscribe(_saveEvent);
            ApplicationContext.EventManager.Subscribe(_validateEvent);
            ApplicationContext.EventManager.Subscribe(_queryEvent);
        }

        #endregion

        #region Evènements
        
        /// <summary>
        /// Message envoyé par le panneau des propriétés du catalogue pour effectuer de nouvelles vérifications
        /// sur le modèle
        /// </summary>
        private void OnValidateProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Validation only replies with an argument-less ActionFeedback event and does not
            // inspect the model.
            ApplicationContext.EventManager.Raise(new Event(EventType.Action, "ActionFeedback", null, Constants.ProjectInformation_MODULE_NAME));
        }

        private void OnSaveProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);
            // Events whose arguments are not DirectoryEventArgs, or whose Directory is null, are
            // ignored without any message.
            DirectoryEventArgs eventArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (eventArgs == null) return;

            //------------------------- MAJ modèle DM
            DirectoryInfo directory = eventArgs.Directory;
            if (directory == null) return;

            // Save returns false both when there is no model and when writing fails; the extra
            // null check logs only the second case, so saving with no project loaded stays silent.
            if (!Save(Path.Combine(directory.FullName, Constants.ProjectInformation_XML_FILE)) && _dataModel != null)
                ApplicationContext.Logger.Error("The project information file could not be written.");

            // Test pour changement auteur
            if (_dataModel != null && !AreSameIdentityCard(_lastAuthorIdentity, _dataModel.DocumentOwner))
            {
                ConfigurationBuilder.ConfigurationBuilder configurationBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;
            }
        }


        private void OnLoadProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            Debug.Assert(theEvent != null);           
            DirectoryEventArgs eventArgs = theEvent.EventArgs as DirectoryEventArgs;          
            if (eventArgs == null) return;

            //------------------------- MAJ modèle DM
            DirectoryInfo directory = eventArgs.Directory;           
            if (directory == null) return;

            // Load leaves _dataModel unchanged when it fails, so the model is cleared here to keep
            // the previous project's data from surviving a failed load.
            if (!Load(Path.Combine(directory.FullName, Constants.ProjectInformation_XML_FILE)))
            {
                _dataModel = null;
                ApplicationContext.Logger.Error("The project information file could not be loaded.");
            }
            // If the owner is null or the load failed, the earlier snapshot is kept.
            if (_dataModel != null && _dataModel.DocumentOwner != null)
                _lastAuthorIdentity = _dataModel.DocumentOwner.Copy();

            // ModelUpdated is raised even when Load fails; the model is then cleared, so listeners
            // get null.
            ModelUpdated();
        }

        private void OnNewProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
             Debug.Assert(theEvent != null);
             DirectoryEventArgs eventArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (eventArgs == null) return;

            //------------------------- MAJ modèle DM
            DirectoryInfo directory = eventArgs.Directory;
            if (directory == null) return;

            // The default template comes from the resources path, not from the event's directory;
            // the result of Load is not checked, so on failure ModelUpdated broadcasts whatever
            // model was already held.
            Load(Path.Combine(ApplicationContext.Environment.ResourcesPath, Constants.ProjectInformation_DEFAULT_XML_FILE));

            ModelUpdated();
        }

        private void OnQueryModel(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            // A query is answered by raising a separate QueryFeedback event that carries the
            // current model, which may be null.
            ApplicationContext.EventManager.Raise(new Event(EventType.Query, "QueryFeedback", new ModelEventArgs(_dataModel), Constants.ProjectInformation_MODULE_NAME));
        }

        private void ModelUpdated()
        {
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "ModelUpdated", new ModelEventArgs(_dataModel), Constants.ProjectInformation_MODULE_NAME ));
        }


        #endregion

        #region IProjectInformationModel

        public IProjectInformation DataModel
        {
            get { return _dataModel; }
            set { _dataModel = value; }
        }

        public bool Init(string configurationFileName)
        {
            return true;
        }

        public bool Load(string fileName)
        {
            try
            {
                // The serializer is bound to Settings, so the file's root element must match that
                // type.
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));

                using (XmlReader reader = XmlReader.Create(fileName))
                {
                    // _dataModel is assigned only after deserialization finishes without an
                    // exception.
                    _dataModel = (Settings)serializer.Deserialize(reader);
                }

            }
            catch
            {
                // Any exception, such as a missing file or malformed XML, becomes false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sauvegarde des informations du projet (Versions du projet + Membres ayant participés).
        /// </summary>
        /// <param name="fileName">Chemin complet du fichier</param>
        public bool Save(string fileName)
        {
            // With no model, nothing is written and any existing file is left as it is.
            if (_dataModel == null)
                return false;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                // XmlWriter.Create replaces an existing file at this path, and Indent makes the
                // output readable.
                using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings() { Indent = true }))
                {
                    // If DataModel was set to an IProjectInformation that is not a Settings, the
                    // serializer throws, and the catch turns this into false.
                    serializer.Serialize(writer, _dataModel);
                }
            }
            catch
            {
                return false;
            }            

            // The Save notification is raised only after the writer has been disposed without
            // error.
            ApplicationContext.EventManager.Raise(new Event(EventType.Notification, "Save", new ModelEventArgs(_dataModel), Constants.ProjectInformation_MODULE_NAME));

            return true;
        }

        public bool Generate(string fileName)
        {
            return false;
        }
        #endregion

        #region Méthodes pratiques
        /// <summary>
        /// Compares the name, organization and company, then the email, fax and phone, then the
        /// address fields, and returns false at the first difference or null part; for example, two
        /// cards that are identical except that both Contacts are null still count as different.
        /// </summary>
        private static bool AreSameIdentityCard(IIdentityCard first, IIdentityCard second)
        {
            if (first == null || second == null)
                return false;

            if (first.Name != second.Name ||
                first.Organization != second.Organization ||
                first.Company != second.Company)
                return false;

            if (first.Contact == null || second.Contact == null)
                return false;

            if (first.Contact.Email != second.Contact.Email ||
                first.Contact.Fax != second.Contact.Fax ||
                first.Contact.Telephone != second.Contact.Telephone)
                return false;

            if (first.Contact.Address == null || second.Contact.Address == null)
                return false;

            if (first.Contact.Address.code != second.Contact.Address.code ||
                first.Contact.Address.country != second.Contact.Address.country ||
                first.Contact.Address.street != second.Contact.Address.street ||
                first.Contact.Address.Town != second.Contact.Address.Town)
                return false;
            return true;
        }
        #endregion
    }
}
