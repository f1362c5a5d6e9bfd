using System;
using System.Collections.Generic;
using System.Linq;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Model;
using MELSALIO.PSxBuilder.Utilities;
using System.ComponentModel;
using MELSALIO.PSxBuilder.Interface.Manager;
using System.Windows;
using System.Globalization;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Project;
using System.Threading.Tasks;
using MELSALIO.PSxBuilder.Resources;
using Constants = MELSALIO.PSxBuilder.Resources.Constants;
using MELSALIO.PSxBuilder.Interface.Internal;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Utilities.EventArgs;

namespace MELSALIO.PSxBuilder.ProjectInformation.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// The identity card view model as a reusable UI
    /// </summary>
    public class IDCardViewModel : LegacyViewModelBase
    {
        #region Private members
        /// <summary>
        /// Property setters write straight into this card, so edits reach the project data without
        /// a copy.
        /// </summary>
        private Common.Interface.Project.IIdentityCard _model;
        /// <summary>
        /// A list of all global supported culture
        /// </summary>
        private static List<CultureInfo> _cultures;
        #endregion

        #region CTOR
        public IDCardViewModel(Common.Interface.Project.IIdentityCard model, String role)
        {
            _model = model;
            Role = role;
            // The list is static and shared by every card; it is built on the first construction
            // only and sorted by display name.
            if (_cultures == null)
            {
                _cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures).ToList<CultureInfo>();
                _cultures.Sort(delegate(CultureInfo a, CultureInfo b)
                {
                    // CompareTo orders the display names by the current culture's rules.
                    return a.DisplayName.CompareTo(b.DisplayName);
                });
            }
        }
        #endregion

        #region Exposed public methods
        /// <summary>
        /// The role of the identity card
        /// </summary>
        public String Role { get; set; }
        /// <summary>
        /// The detail of the role of the identity card
        /// </summary>
        public String RoleDetails
        {
            get
            {
                // For example, the role "Customer" gives "Customer detailed information".
                return Role + " detailed information";
            }
        }
        /// <summary>
        /// List of culutres availlable diaplay name of the card model
        /// </summary>
        public List<string> CulturesDiplayNames
        {
            get
            {
                List<string> list = null;
                if (_cultures != null)
                {
                    list = _cultures.Select(c => c.DisplayName).ToList();
                }
                return list;
            }
        }

        /// <summary>
        /// Name of the identity card
        /// </summary>
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; OnPropertyChanged("Name"); }
        }
        /// <summary>
        /// Company of the identity card
        /// </summary>
        public string Company
        {
            get { return _model.Company; }
            set { _model.Company = value; OnPropertyChanged("Company"); }
        }
        /// <summary>
        /// Organization of the identity card
        /// </summary>
        public string Organization
        {
            get { return _model.Organization; }
            set { _model.Organization = value; OnPropertyChanged("Organization"); }
        }
        /// <summary>
        /// Email of the identity card
        /// </summary>
        public string Email
        {
            // This and the other contact properties require the card to have a non-null Contact;
            // the address properties also require a non-null Address.
            get
            {
                return _model.Contact.Email;
            }
            set { _model.Contact.Email = value; OnPropertyChanged("Email"); }
        }
        /// <summary>
        /// Fax of the identity card
        /// </summary>
        public string Fax
        {
            get { return _model.Contact.Fax; }
            set { _model.Contact.Fax = value; OnPropertyChanged("Fax"); }
        }
        /// <summary>
        /// Telephone of the identity card
        /// </summary>
        public string Tel
        {
            get { return _model.Contact.Telephone; }
            set { _model.Contact.Telephone = value; OnPropertyChanged("Tel"); }
        }
        /// <summary>
        /// Street address of the identity card
        /// </summary>
        public string Street
        {
            get { return _model.Contact.Address.street; }
            set { _model.Contact.Address.street = value; OnPropertyChanged("Street"); }
        }
        /// <summary>
        /// Town name of the identity card
        /// </summary>
        public string Town
        {
            get { return _model.Contact.Address.Town; }
            set { _model.Contact.Address.Town = value; OnPropertyChanged("Town"); }
        }
        /// <summary>
        /// Country of the identity card
        /// </summary>
        public string Country
        {
            get
            {
                return _model.Contact.Address.country;
            }
            set { _model.Contact.Address.country = value; OnPropertyChanged("Country"); }
        }
        /// <summary>
        /// Post of the identity card
        /// </summary>
        public string Code
        {
            get
            {
                return _model.Contact.Address.code;
            }
            set { _model.Contact.Address.code = value; OnPropertyChanged("Code"); }
        }
        #endregion
    }

    /// <summary>
    /// Project information view model
    /// </summary>
    public class ProjectInformationViewModel : LegacyViewModelBase
    {
        #region Private members
        /// <summary>
        /// The data of the project information
        /// </summary>
        private Common.Interface.Project.IProjectInformation _data;
        private ProjectInformationModel _model;
        private Visibility _IsVisible;
        /// <summary>
        /// Instance for accessing global data
        /// </summary>
        private GlobalData _globalData;
        /// <summary>
        /// Instance for accessing environment
        /// </summary>
        private MELSALIO.Common.Interface.Application.IEnvironment _environment;
        /// <summary>
        /// A list of all global supported culture
        /// </summary>
        private static List<CultureInfo> _cultures;
        private IErrorManager _errorManagement;
        private readonly MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder _confBuilder;
        private TaskScheduler _uiScheduler;
        private EventEnabler _updateEvent;
        #endregion

        #region CTOR
        /// <summary>
        /// default constructor
        /// </summary>
        public ProjectInformationViewModel()
        {
            _globalData = MELSALIO.PSxBuilder.Utilities.GlobalData.GetInstance();
            _environment = ApplicationContext.Environment;
            _errorManagement = MELSALIO.PSxBuilder.Utilities.ErrorManagement.GetInstance();
            _confBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;

            _model = new ProjectInformationModel();

            #region Register events
            // ModelUpdated notifications raised under the project information module name rebuild
            // this view whenever a model is created or loaded.
            _updateEvent = new EventEnabler(
                new EventPattern(Common.Interface.Event.EventType.Notification, "ModelUpdated", OnModelUpdated, Constants.ProjectInformation_MODULE_NAME)
                );
            // Subscribe for ProjectInfo model updated event
            ApplicationContext.EventManager.Subscribe(_updateEvent);
            #endregion
            
            // Get the UI scheduler
            if(_uiScheduler == null)
                _uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        }

        /// <summary>
        /// Handling the model updated event
        /// </summary>
        /// <param name="theEvent">The event with the arguments</param>
        /// <param name="theEventContext">The event contex</param>
        private void OnModelUpdated(MELSALIO.Common.Interface.Event.IEvent theEvent, MELSALIO.Common.Interface.EventArgs.IEventContextEventArgs theEventContext = null)
        {
            // Events without ModelEventArgs or with a null model are ignored and the current
            // bindings stay in place.
            ModelEventArgs ModelEvent = theEvent.EventArgs as ModelEventArgs;
            if (ModelEvent == null)
                return;

            // Update model
            IProjectInformation model = ModelEvent.GetDataModel<IProjectInformation>();
            if (model == null)
                return;

            _data = model;
            LoadDataModel(_data);
        }

        #endregion

        #region Exposed public methods
        /// <summary>
        /// Load or refresh the view model with the model
        /// </summary>
        /// <param name="model">The project information model to use</param>
        public void LoadDataModel(MELSALIO.Common.Interface.Project.IProjectInformation model)
        {
            // With a null model no card view model is replaced; only the change notification below
            // is raised.
            this._data = model;
            if (_data != null)
            {
                // Separate static list from the one in IDCardViewModel, built once on the first
                // non-null load and sorted by display name.
                if (_cultures == null)
                {
                    _cultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures).ToList<CultureInfo>();
                    _cultures.Sort(delegate(CultureInfo a, CultureInfo b)
                    {
                        return a.DisplayName.CompareTo(b.DisplayName);
                    });
                }
                StoreCurentCulture(_data.Culture);
                // Setting Name also publishes it to GlobalData under "ProjectName", which is where
                // the Name getter reads it from.
                this.Name = _data.Project.Name;
                this.Customer = new IDCardViewModel(_data.Customer, "Customer");
                this.Author = new IDCardViewModel(_data.DocumentOwner, "Author");
                this.Integrator = new IDCardViewModel(_data.SystemIntegrator, "System Integrator");
                // TryParse sets isUnityUsed to false on failure, so a missing or unparsable value means
                // false.
                bool isUnityUsed = true;
                Boolean.TryParse(_data.UnityUsed, out isUnityUsed);
                // Assigning UnityUsed starts a background task that also writes the value back
                // into the data model and the saved options.
                UnityUsed = isUnityUsed;

                // Set the Culture (most important in this object !)
                StoreCurentCulture(_cultures.FirstOrDefault(c => c.EnglishName == _data.Region));
            }

            AllPropertiesChanged();
        }
        public void SaveDataModel()
        {
        }

        public override void LoadDataModel(LegacyOldModelBase oldModel)
        {

        }
        public override void SaveDataModel(ref LegacyOldModelBase oldModel)
        {

        }
        #endregion

        #region Reusable UI view models
        /// <summary>
        /// Identity card view model for the Customer
        /// </summary>
        public IDCardViewModel Customer { get; private set; }
        /// <summary>
        /// Identity card view model for the Author
        /// </summary>
        public IDCardViewModel Author { get; private set; }
        /// <summary>
        /// Identity card view model for the Integrator
        /// </summary>
        public IDCardViewModel Integrator { get; private set; }
        #endregion

        #region Properties
        /// <summary>
        /// Description of the project information
        /// </summary>
        public string Description
        {
            get
            {
                if (_data != null)
                {
                    return _data.Project.Description;
                }
                return null;
            }
            // The setter requires a data model to have been loaded.
            set { _data.Project.Description = value; OnPropertyChanged("Description"); }
        }
        /// <summary>
        /// Name of the project
        /// </summary>
        public string Name
        {
            get
            {
                // Reads the shared GlobalData entry rather than the data model, so any other
                // writer of "ProjectName" changes what is shown here.
                return (string)_globalData.Get("ProjectName");  
            }
            set
            {
                _data.Project.Name = value;
                _globalData.Add("ProjectName", value);
                OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// List of culutres availlable diaplay name of the card model
        /// </summary>
        public List<string> CulturesDiplayNames
        {
            get
            {
                List<string> list = null;
                if (_cultures != null)
                {
                    list = _cultures.Select(c => c.DisplayName).ToList();
                }
                return list;
            }
        }
        /// <summary>
        /// The culture name
        /// </summary>
        public string SelectedCulture
        {
            get
            {
                // A missing culture is filled with the current culture the first time the view
                // reads it; a data model must already be loaded.
                if (_data.Culture == null)
                {
                    StoreCurentCulture(CultureInfo.CurrentCulture);
                }
                return _data.Culture.DisplayName;
            }
            set
            {
                // An unknown display name yields null, which becomes the current culture. Region
                // is then rewritten from the culture's EnglishName, the key LoadDataModel matches
                // on.
                this.StoreCurentCulture(_cultures.FirstOrDefault(c => c.DisplayName == value));
                if (_data != null)
                {
                    _data.Region = _data.Culture.EnglishName;
                }
                OnPropertyChanged("SelectedCulture");
                OnPropertyChanged("CurencyFormat"); //Refresh the exemple currency format
            }
        }
        /// <summary>
        /// Culture example : won, euro...
        /// </summary>
        public string CurencyFormat
        {
            get
            {
                // A fixed sample amount shown in the selected culture's currency format. For
                // example, en-US gives "$15,850.15" and de-DE gives "15.850,15 €".
                return 15850.15.ToString("C", _data.Culture.NumberFormat);
            }
        }

        /// <summary>
        /// Indicates if the component view port is visible.
        /// </summary>
        public Visibility ComponentIsVisible
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                OnPropertyChanged("ComponentIsVisible");
            }
        }

        /// <summary>
        /// Flag when unity using state is changed
        /// </summary>
        public Boolean UnityUsed
        {
            get
            {
                try
                {
                    // True only when the option is set and Unity is installed in a supported
                    // version. On an ArgumentException the stored option is reset to false.
                    return _confBuilder.GetOptions().IsUnityUsed && UnityIsUsable;
                }
                catch (ArgumentException)
                {
                    IOptions opt = _confBuilder.GetOptions();
                    opt.IsUnityUsed = false;
                    _confBuilder.SetOptions(opt);

                    return false;
                }
            }
            set
            {
                // The settings are written off the UI thread. The change notification is posted
                // back on the scheduler captured in the constructor, whether or not the write
                // succeeded, so the binding shows whatever the options hold afterwards.
                Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // The data model keeps the flag as the text "True" or "False", which
                            // LoadDataModel parses back.
                            if (_data != null)
                                _data.UnityUsed = value.ToString();
                            IOptions options = _confBuilder.GetOptions();
                            options.IsUnityUsed = value;
                            _confBuilder.SetOptions(options);
                            _confBuilder.SaveOptions();
                        }
                        catch
                        { }
                    }).ContinueWith((Task t) =>
                        {
                            OnPropertyChanged("UnityUsed");
                        }, _uiScheduler);
            }
        }

        /// <summary>
        /// Flag when unity usable state is changed
        /// </summary>
        public bool UnityIsUsable
        {
            // Both conditions are read from the configuration builder on every call.
            get { return _confBuilder.IsUnityInstalled && _confBuilder.IsUnityVersionSupported; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Set the default culture of application
        /// </summary>
        /// <param name="culture">Culture to set</param>
        private void StoreCurentCulture(CultureInfo culture)
        {
            if (_data.Culture != culture)
            {
                _data.Culture = culture;
                if (_data.Culture == null)
                {
                    _data.Culture = CultureInfo.CurrentCulture;
                }
                GlobalData.GetInstance().Add("Culture", _data.Culture);
            }

        }
        #endregion

        protected delegate MessageBoxResult ShowDialog(string s);
    }
}
