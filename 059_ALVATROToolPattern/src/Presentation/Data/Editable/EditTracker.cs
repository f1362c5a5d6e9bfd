namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    using System.Collections.Generic;

    /// <summary>
    /// A group of edit tasks that is undone, redone and committed as one.
    /// </summary>
    internal class EditTracker : IEditTracker
    {
        private readonly List<IEditTask> tasks = new List<IEditTask>();
        private bool tracking = true;

        public bool HasChanges
        {
            get { return tasks.Count > 0; }
        }

        public EditTrackerStatus Status { get; private set; }

        public void BeginEdit()
        {
            Status = EditTrackerStatus.Editing;
        }

        /// <summary>
        /// Records <paramref name="task"/>, unless tracking is disabled (while tasks are undone or
        /// redone) or the group is closed.
        /// </summary>
        public void AddTask(IEditTask task)
        {
            Requires.NotNull(task, "task");

            if (tracking && Status == EditTrackerStatus.Editing)
            {
                tasks.Add(task);
            }
        }

        public void EndEdit()
        {
            Status = EditTrackerStatus.Closed;
        }

        public void DisableTracking()
        {
            tracking = false;
        }

        public void EnableTracking()
        {
            tracking = true;
        }

        public void UpdateEditable()
        {
            foreach (IEditTask task in tasks)
            {
                task.UpdateEditable();
            }
        }

        public void ResetEditable()
        {
            // The last change is undone first.
            for (int i = tasks.Count - 1; i >= 0; i--)
            {
                tasks[i].ResetEditable();
            }
        }

        public void CommittChanges()
        {
            foreach (IEditTask task in tasks)
            {
                task.CommittChanges();
            }
        }
    }
}
