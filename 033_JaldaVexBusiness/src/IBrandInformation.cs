using System;

namespace JaldaVex.Business
{
    /// <summary>
    /// The name of the application and of the project it has open, and the window title made of them.
    /// </summary>
    public interface IBrandInformation
    {
        string ApplicationName { get; }

        string ProjectName { get; set; }

        string ApplicationTitle { get; }

        event EventHandler ApplicationTitleChanged;
    }
}
