/*
 * Keeps the name of the project that is open in an IProjectContainer and forwards open, save,
 * close, import, export and dirty checks to that container. Each operation requires a non-null
 * container. Only OpenProject and CloseProject change the stored name, and opening a different
 * project first closes the current one.
 */
namespace JaldaVex.Business
{
    using ALVATRO.ToolPattern;

    /// <summary>
    /// Manages the underlying Project.
    /// </summary>
    public class ProjectManager : IProjectManager
    {
        private IProjectContainer container;
        private string projectName;
        private object project;

        #region Properties

        public IProjectContainer Container {
            get { return this.container; }
            set
            {
                this.container = value;
            }
        }

        public string ProjectName { get { return this.projectName; } }
        public object Project { get { return this.project; } }
        #endregion

        public ProjectManager(IProjectContainer container)
        {
            this.Container = container;
        }

        public bool OpenProject(string name)
        {
            Requires.NotNull(this.container, "Container");

            // The same name means the project is already open, so the method returns true without
            // calling the container; because CloseProject stores an empty string, OpenProject("")
            // right after a close also returns true here.
            if (this.projectName == name)
            {
                return true;
            }
            else
            {
                // The close happens before the new open: if "A" is open and opening "B" fails, no
                // project is left open and ProjectName is empty.
                if (!string.IsNullOrEmpty(this.projectName))
                {
                    this.CloseProject();
                }
            }

            // The name is stored only after the container opens it, so it stays unset when the open
            // returns false.
            bool opened = this.container.OpenProject(name);
            if (opened)
            {
                this.projectName = name;
            }

            return opened;
        }

        public bool SaveProject(string name)
        {
            Requires.NotNull(this.container, "Container");
            Requires.NotNullOrEmpty(name, "name");
            
            return this.container.SaveProject(name);
        }

        public void CloseProject()
        {
            Requires.NotNull(this.container, "Container");
            // A project must be open, meaning the stored name has to be non-empty.
            Requires.NotNullOrEmpty(this.projectName, "name");

            this.container.CloseProject();

            // Reset to an empty string rather than null, which the same-name check in OpenProject
            // compares against.
            this.projectName = string.Empty;
            this.project = null;
        }

        public bool ImportProject(string name)
        {
            Requires.NotNull(this.container, "Container");
            Requires.NotNullOrEmpty(name, "name");
            
            return this.container.ImportProject(name);
        }

        public bool ExportProject(string name)
        {
            Requires.NotNull(this.container, "Container");
            Requires.NotNullOrEmpty(name, "name");
            
            return this.container.ExportProject(name);
        }

        public bool IsDirty()
        {
            Requires.NotNull(this.container, "Container");
            // Asks the container on every call; nothing is cached here.
            return this.container.IsDirty();
        }
    }
}
