/*
 * Registers the logging service in a Unity container when the hosting layer configures this
 * component. The explicit interface method checks the container argument and then passes it to the
 * private static Configure, which does the registration.
 */
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.Framework.Logging.Unity;
using ALVATRO.ToolPattern.Logging;

namespace ALVATRO.Framework.Logging.Hosting
{
    /// <summary>
    /// 日志框架的引导程序
    /// </summary>
    internal class DefaultBootstrap : ALVATRO.ToolPattern.Hosting.IBootstrap, IConfigure<IUnityContainer>
    {
        #region IBootstrap 成员

        /// <summary>
        /// Fixed name this component reports to the hosting layer.
        /// </summary>
        public string ComponentName
        {
            get { return "Logging"; }
        }

        #endregion

        #region IConfigure<IUnityContainer> 成员

        void IConfigure<IUnityContainer>.Configure(IUnityContainer container)
        {
            Requires.NotNull(container, "container");
            // The static helper holds the registration itself, so the interface method only
            // validates its argument.
            DefaultBootstrap.Configure(container);
        }

        #endregion

        /// <summary>
        /// 使用指定的容器来配置基础设施的特有的内容
        /// </summary>
        /// <param name="container">指定的容器</param>
        private static void Configure(IUnityContainer container)
        {
            //设置日志服务
            container.RegisterType<ILoggingService>(new InjectionLoggingServiceBuild());
        }
    }
}
