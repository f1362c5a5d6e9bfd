/*
 * Gives the base factory build a delegate that reads LoggingServiceFactory.Service each time it is
 * invoked.
 */
using System;
using Microsoft.Practices.Unity;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Unity;
namespace ALVATRO.Framework.Logging.Unity
{
    /// <summary>
    /// 生成一个日志，每次都生成一个日志
    /// </summary>
    public class InjectionLoggingServiceBuild : InjectionFactoryBuild
    {
        /// <summary>
        /// Static, so every instance shares this one delegate.
        /// </summary>
        private static Func<object> createService = () => LoggingServiceFactory.Service;
        public InjectionLoggingServiceBuild()
            : base(createService)
        {

        }
    }
}
