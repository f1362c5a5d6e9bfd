/*
 * Keeps the project information data model and serves it through application events. The
 * constructor subscribes handlers for New, Load, Save and ValidateModel actions and a CurrentModel
 * query. New loads the default XML file from the resources path, and Load reads the project's XML
 * file from the event's directory. Both then raise a ModelUpdated notification that carries the
 * data model. Save writes the model to that directory as indented XML. When the document owner
 * differs from the copy taken at the last load, Save also stores the owner as the author in the
 * configuration options. The data model and that author copy are the state the handlers share.
 */
using System;
using System.IO;
using System.Windows.Media.Effects;
using System.Xml;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Internal;
using ALVATRO.ToolPattern;
using MELSALIO.PSxBuilder.Interface.Plant.ProjectInformation;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Resources;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model
{
    /// <summary>
    /// ProjectInformationModel class: handles the model of the project information.
    /// </summary>
    public partial class ProjectInformationModel : IProjectInformationModel, IOldModel
    {
        #region Member
        /// <summary>
        /// Handlers and Save do nothing while this is null. OnQueryModel and ModelUpdated pass it
        /// on as it is, null included.
        /// </summary>
        private IProjectInformation mDataModel;
        /// <summary>
        /// Copy of the document owner, taken after each load that leaves an owner. On save it is
        /// compared with the current owner to decide whether the options' author must change. It is
        /// not refreshed after a save.
        /// </summary>
        private IIdentityCard mLastAuthorIdentity;
        /// <summary>
        /// Each enabler pairs one or more event patterns with a handler. Load and Save react to
        /// events from both the PSxBuilder and the Converter module; New and ValidateModel react
        /// only to PSxBuilder.
        /// </summary>
        private EventEnabler mCreateEvent;
        private EventEnabler mLoadEvent;
        private EventEnabler mSaveEvent;
        private EventEnabler mValidateEvent;
        private EventEnabler mQueryEvent;
        #endregion

        #region Constructors
        public ProjectInformationModel()
        {
            mCreateEvent = new EventEnabler
                (
                new EventPattern(Common.Interface.Event.EventType.Action, "New", OnNewProjectInfo, Constants.PSxBuilder_MODULE_NAME)
                );
            mLoadEvent = new EventEnabler
                (
                new EventPattern(Common.Interface.Event.EventType.Action, "Load", OnLoadProjectInfo, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(Common.Interface.Event.EventType.Action, "Load", OnLoadProjectInfo, Constants.Converter_MODULE_NAME)
                );
            mSaveEvent = new EventEnabler
                (
                new EventPattern(Common.Interface.Event.EventType.Action, "Save", OnSaveProjectInfo, Constants.PSxBuilder_MODULE_NAME),
                new EventPattern(Common.Interface.Event.EventType.Action, "Save", OnSaveProjectInfo, Constants.Converter_MODULE_NAME)
                );
            mValidateEvent = new EventEnabler
                (
                    new EventPattern(Common.Interface.Event.EventType.Action, "ValidateModel", OnValidateProjectInfo, Constants.PSxBuilder_MODULE_NAME)
                );
            // Unlike the action patterns, the query pattern is built without a module name.
            mQueryEvent = new EventEnabler
                (
                    new EventPattern(Common.Interface.Event.EventType.Query, "CurrentModel", OnQueryModel)
                );

            // Each instance subscribes its own five enablers when constructed, so every instance
            // that is created handles these events.
            ApplicationContext.EventManager.Subscribe(mCreateEvent);
            ApplicationContext.EventManager.Subscribe(mLoadEvent);
            ApplicationContext.EventManager.Subscribe(mSaveEvent);
            ApplicationContext.EventManager.Subscribe(mValidateEvent);
            ApplicationContext.EventManager.Subscribe(mQueryEvent);
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Event handling the validate project information
        /// </summary>
        private void OnValidateProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // Send feedback action
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(Common.Interface.Event.EventType.Action, "ActionFeedback", null, Constants.ProjectInformation_MODULE_NAME, null));
        }

        /// <summary>
        /// Event handling the save project information
        /// </summary>
        private void OnSaveProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // The handler needs DirectoryEventArgs with a directory and a non-null model. Any
            // other argument type, a null directory or a null model ends it without writing
            // anything.
            DirectoryEventArgs DirectoryEvenArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (DirectoryEvenArgs == null)
                return;

            DirectoryInfo directory = DirectoryEvenArgs.Directory;
            if (directory == null)
                return;

            if (mDataModel == null)
                return;

            // A failed save leaves the author in the settings as it was.
            if (!Save(Path.Combine(directory.FullName, Constants.ProjectInformation_XML_FILE)))
                return;

            // If author has changed, store the new author in settings
            if (!AreSameIdentityCard(mLastAuthorIdentity, mDataModel.DocumentOwner))
            {
                // The options are written back only when the author changed. For example, if the
                // owner was loaded with Name "A" and is saved with Name "B", the comparison fails
                // and option.Author becomes the current owner. A null snapshot also counts as
                // changed, because AreSameIdentityCard returns false on null.
                PSxBuilder.ConfigurationBuilder.ConfigurationBuilder config = PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;
                IOptions option = config.GetOptions();
                option.Author = mDataModel.DocumentOwner;
                config.SetOptions(option);
            }
        }

        /// <summary>
        /// Event handling the opening project information
        /// </summary>
        private void OnLoadProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // The same guards as the save handler apply: no DirectoryEventArgs or no directory
            // means nothing is loaded and no ModelUpdated is raised.
            DirectoryEventArgs DirectoryEvenArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (DirectoryEvenArgs == null)
                return;

            DirectoryInfo directory = DirectoryEvenArgs.Directory;
            if (directory == null)
                return;

            // The file read is the fixed project information file name inside the event's
            // directory.
            if (Load(Path.Combine(directory.FullName, Constants.ProjectInformation_XML_FILE)))
            {
                // Set authoring information from settings if file does not contain any author or it is not valid.
                PSxBuilder.ConfigurationBuilder.ConfigurationBuilder config = PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance;
                IOptions option = config.GetOptions();
                // The author from the options replaces the loaded owner only when three things
                // hold: the options have an author, the loaded owner exists, and its Name is null
                // or empty. An owner that has a name, or a null owner, is kept.
                if ((option.Author != null) && (mDataModel.DocumentOwner != null) && string.IsNullOrEmpty(mDataModel.DocumentOwner.Name))
                {
                    mDataModel.DocumentOwner = option.Author;
                }
            }

            // Make a copy of the author
            if ((mDataModel != null) && (mDataModel.DocumentOwner != null))
                mLastAuthorIdentity = mDataModel.DocumentOwner.Copy();

            // Raised even when Load reports failure, carrying whatever mDataModel holds at that
            // point.
            ModelUpdated();
        }

        /// <summary>
        /// Event handling the creation project information
        /// </summary>
        private void OnNewProjectInfo(IEvent theEvent, IEventContextEventArgs theEventContext = null)
        {
            // The directory is checked but not used. A new project always loads the default file
            // from the resources path, and no author snapshot is taken.
            DirectoryEventArgs DirectoryEvenArgs = theEvent.EventArgs as DirectoryEventArgs;
            if (DirectoryEvenArgs == null)
                return;

            DirectoryInfo directory = DirectoryEvenArgs.Directory;
            if (directory == null)
                return;

            // Load default model
            Load(Path.Combine(ApplicationContext.Environment.ResourcesPath, Constants.ProjectInformation_DEFAULT_XML_FILE));

            ModelUpdated();
        }

        /// <summary>
        /// Event handling query on project information
        /// </summary>
        private void OnQueryModel(IEvent theEvent, IEventContextEventArgs eventContext)
        {
            // Answers the CurrentModel query with a QueryFeedback event that carries the current
            // data model, which may be null.
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(Common.Interface.Event.EventType.Query, "QueryFeedback", new ModelEventArgs(mDataModel), Constants.ProjectInformation_MODULE_NAME, null));
        }
        #endregion

        private void ModelUpdated()
        {
            // The screen view model subscribes to this notification and rebuilds its display from
            // the data model it carries.
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(Common.Interface.Event.EventType.Notification, "ModelUpdated", new ModelEventArgs(mDataModel), Constants.ProjectInformation_MODULE_NAME,null));
        }

        #region IProjectInformationModel Members

        /// <summary>
        /// Get/Set the DataModel
        /// </summary>
        public IProjectInformation DataModel
        {
            get { return mDataModel; }
            // Assigning the model here neither raises ModelUpdated nor takes an author snapshot.
            set { mDataModel = value; }
        }

        /// <summary>
        /// Initialize the model according to an XML configuration file
        /// </summary>
        /// <param name="configurationFileName">The XML configuration file name</param>
        /// <returns>True if successfull, otherwise False</returns>
        public bool Init(string configurationFileName)
        {
            // Reports success without reading the configuration file.
            return true;
        }

        /// <summary>
        /// Save the model as an XML information file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>true if saved succesfull, otherwise false</returns>
        public bool Save(string fileName)
        {
            // With no model there is nothing to write, and this is reported as failure.
            if (mDataModel == null)
                return false;
            try
            {
                // The serializer is built for the runtime type of the data model, because the
                // field's declared type is an interface.
                XmlSerializer Xmlserializer = new XmlSerializer(mDataModel.GetType());
                // XmlWriter.Create creates the file or overwrites an existing one at fileName.
                using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
                {
                    Xmlserializer.Serialize(writer, mDataModel);
                }
            }
            catch
            {
                // Any exception from building the serializer, opening the file or writing becomes
                // a false result, and the Save notification is not raised. A partly written file
                // may remain.
                return false;
            }

            // Raised only after the writer has been disposed, so the file is complete when
            // listeners receive the notification.
            ApplicationContext.EventManager.Raise(new Common.Utilities.Event(Common.Interface.Event.EventType.Notification, "Save", new ModelEventArgs(mDataModel), Constants.ProjectInformation_MODULE_NAME,null));
            return true;
        }
        /// <summary>
        /// Generate... non implemented !
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool Generate(string fileName)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Utility methods
        /// <summary>
        /// Compares two identity cards field by field: name, organization and company, then the
        /// contact's email, fax and telephone, then the address code, country, street and town. A
        /// null card, contact or address on either side gives false, so two cards that both lack a
        /// contact still count as different.
        /// </summary>
        private static bool AreSameIdentityCard(IIdentityCard first, IIdentityCard second)
        {
            if ((first == null) || (second == null))
                return false;
            if ((first.Name != second.Name) || (first.Organization != second.Organization) || (first.Company != second.Company))
                return false;
            if ((first.Contact == null) || (second.Contact == null))
                return false;
            if ((first.Contact.Email != second.Contact.Email) || (first.Contact.Fax != second.Contact.Fax) || (first.Contact.Telephone != second.Contact.Telephone))
                return false;
            if ((first.Contact.Address == null) || (second.Contact.Address == null))
                return false;
            if ((first.Contact.Address.code != second.Contact.Address.code) || (first.Contact.Address.country != second.Contact.Address.country) || (first.Contact.Address.street != second.Contact.Address.street) || (first.Contact.Address.Town != second.Contact.Address.Town))
                return false;

            return true;
        }
        #endregion
    }
}
