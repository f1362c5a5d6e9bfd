namespace ALVATRO.ToolPattern.Presentation.Data
{
    /// <summary>
    ///   可批处理的基本的数据结构
    /// </summary>
    public interface IUndoable
    {
        /// <summary>
        ///   批处理，可指定三种处理策略，如下：
        ///   <listheader>
        ///     <description>
        ///       <see cref="NoBatchStrategy{TState}"/>
        ///       <see cref="ObjectStateCloneStrategy{TState}"/>
        ///       <see cref="OriginalValueStrategy{TState}"/>
        ///     </description>
        ///   </listheader> 
        /// </summary>
        /// <param name="previous">最初值</param>
        /// <param name="current">改变后的值</param>
        /// <returns><see cref="object"/></returns>
        object Batch(object previous, object current);

        /// <summary>
        ///   撤销改变
        /// </summary>
        /// <param name="state">改变后的值</param>
        /// <returns><see cref="object"/></returns>
        object Undo(object state);

        /// <summary>
        ///   批处理方式下重做<see cref="Undo(object)"/>
        /// </summary>
        /// <param name="state">撤销后的值</param>
        /// <returns><see cref="object"/></returns>
        object Redo(object state);
    }
}
