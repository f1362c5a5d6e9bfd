namespace ALVATRO.GraphicalToolbox.TreeView
{
    using ALVATRO.ToolPattern.Controllers;

    /// <summary>
    /// The controller a tree node forwards its Open, Add, Remove, Copy and Paste commands to.
    /// </summary>
    public interface ITreeViewController : IController
    {
        void Open(NodeBaseViewModel node);

        void Add(NodeBaseViewModel node);

        void Remove(NodeBaseViewModel node);

        void Copy(NodeBaseViewModel node);

        void Paste(NodeBaseViewModel node);
    }
}
