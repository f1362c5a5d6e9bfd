namespace JaldaVex.Business
{
    /// <summary>
    /// Stores the projects: opens, saves, closes, imports and exports them by name.
    /// </summary>
    public interface IProjectContainer
    {
        bool OpenProject(string name);

        bool SaveProject(string name);

        void CloseProject();

        bool ImportProject(string name);

        bool ExportProject(string name);

        bool IsDirty();
    }

    /// <summary>
    /// Manages the open project through its container.
    /// </summary>
    public interface IProjectManager
    {
        IProjectContainer Container { get; set; }

        string ProjectName { get; }

        object Project { get; }

        bool OpenProject(string name);

        bool SaveProject(string name);

        void CloseProject();

        bool ImportProject(string name);

        bool ExportProject(string name);

        bool IsDirty();
    }
}
