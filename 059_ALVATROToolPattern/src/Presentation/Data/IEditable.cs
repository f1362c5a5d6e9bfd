namespace ALVATRO.ToolPattern.Presentation.Data
{
    using System.ComponentModel;

    /// <summary>
    ///   可编辑对象接口，提供数据值的存取、修改和监视
    /// </summary>
    public interface IEditable : IEditableObject, INotifyPropertyChanged
    {
        /// <summary>
        ///   数据内容的源，赋值的过程中将会递归查找当前数据以及相应的属性，
        ///   具体策略参考<see cref="Editable&lt;TInternalData, TEditableObject&gt;"/>
        /// </summary>
        object Data { get; set; }

        /// <summary>
        ///   根据<see cref="Property"/>获取相应的值
        /// </summary>
        /// <param name="property">值的属性</param>
        /// <returns>值<see cref="object"/></returns>
        object GetValue(Property property);

        /// <summary>
        ///   根据<see cref="Property"/>重置相应的值
        /// </summary>
        /// <param name="property">值的属性</param>
        void ResetValue(Property property);

        /// <summary>
        ///   根据<see cref="Property"/>设置相应的值
        /// </summary>
        /// <param name="property">值的属性</param>
        /// <param name="value">值</param>
        void SetValue(Property property, object value);

        /// <summary>
        ///   获取内部实际数据，根据不同的策略可能会有不同的处理<see cref="Editable&lt;TInternalData, TEditableObject&gt;"/>
        /// </summary>
        /// <returns></returns>
        object GetCurrentData();

        /// <summary>
        ///   是否有更改
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        ///   标记内部数据已经改变
        /// </summary>
        void MarkEdit();

        /// <summary>
        ///   撤销改变
        /// </summary>
        void UndoEdit();

        /// <summary>
        ///   重做改变
        /// </summary>
        void RedoEdit();
    }
}
