namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Activation runs in two phases: handlers set e.Cancel to veto, and add to cancel or accept
    /// the actions to run once the outcome is known, so no change is made before every party has
    /// answered.
    /// </summary>
    internal interface IPerspective
    {
        /// <summary>
        /// 视图页面激活状态
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// 取消激活的调用方法
        /// </summary>
        /// <param name="e"></param>
        /// <param name="cancel"></param>
        /// <param name="accept"></param>
        void OnInactivating(CancelEventArgs e, List<Action> cancel, List<Action> accept);

        /// <summary>
        /// 视图激活的调用方法
        /// </summary>
        /// <param name="e"></param>
        /// <param name="cancel"></param>
        /// <param name="accept"></param>
        void OnActivating(CancelEventArgs e, List<Action> cancel, List<Action> accept);
    }
}
