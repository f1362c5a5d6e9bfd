/*
 * Internal enum naming the four stages an edit task can record.
 */
namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    /// <summary>
    ///   编辑任务的四种状态，根据值属性的改变会将相应的状态添加到编辑任务箱
    /// </summary>
    internal enum TaskStatus
    {
        Created,
        Updated,
        Reset,
        Committ
    }
}
