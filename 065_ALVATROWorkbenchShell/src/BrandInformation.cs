using System;

using ALVATRO.ToolPattern;
using JaldaVex.Business;

namespace ALVATRO.Workbench.Shell
{
    /// <summary>
    /// The workbench's brand information: the application name from the ApplicationName setting, the project
    /// name the tools set, and the window title "project - application" (the application name alone while no
    /// project is open).
    /// </summary>
    public class BrandInformation : IBrandInformation
    {
        private readonly string applicationName;
        private string projectName;

        public BrandInformation()
            : this(AppSettings.Current.Application.Name)
        {
        }

        public BrandInformation(string applicationName)
        {
            this.applicationName = applicationName ?? string.Empty;
        }

        public string ApplicationName
        {
            get { return this.applicationName; }
        }

        public string ProjectName
        {
            get { return this.projectName; }
            set
            {
                if (this.projectName != value)
                {
                    this.projectName = value;
                    Event.Raise(this.ApplicationTitleChanged, this);
                }
            }
        }

        public string ApplicationTitle
        {
            get
            {
                return string.IsNullOrEmpty(this.projectName)
                    ? this.applicationName
                    : this.projectName + " - " + this.applicationName;
            }
        }

        public event EventHandler ApplicationTitleChanged;
    }
}
