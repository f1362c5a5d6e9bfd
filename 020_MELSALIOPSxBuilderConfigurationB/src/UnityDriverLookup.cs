using System;
using System.Reflection;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Unity;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    /// <summary>
    /// Reaches the Unity Pro driver (the singleton MELSALIO.PSxBuilder.UnityDriver.UnityDriver of part 008, assembly
    /// MELSALIO.PSxBuilder.UnityDriver in the program's folder) through 009's IUnityDriver: its static
    /// GetInstance(isUnityUsed) and its UnityFrameClosedByUserEvent, whose delegate type is the driver's own.
    /// </summary>
    internal static class UnityDriverLookup
    {
        private const string DRIVER_TYPE_NAME = "MELSALIO.PSxBuilder.UnityDriver.UnityDriver, MELSALIO.PSxBuilder.UnityDriver";
        private const string GET_INSTANCE_METHOD = "GetInstance";
        private const string FRAME_CLOSED_BY_USER_EVENT = "UnityFrameClosedByUserEvent";

        /// <summary>
        /// The driver's single instance, or null when the driver's assembly is not there.
        /// </summary>
        public static IUnityDriver GetInstance(bool isUnityUsed)
        {
            Type driverType = Type.GetType(DRIVER_TYPE_NAME, false);
            if (driverType == null)
            {
                ApplicationContext.Logger.Error("The Unity Pro driver (" + DRIVER_TYPE_NAME + ") was not found.");
                return null;
            }

            MethodInfo getInstance = driverType.GetMethod(GET_INSTANCE_METHOD, BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(bool) }, null);
            return (IUnityDriver)getInstance.Invoke(null, new object[] { isUnityUsed });
        }

        /// <summary>
        /// Subscribes the handler (a method of the target taking the driver's bool argument) to the event the driver
        /// raises when the user closes the Unity Pro frame; without a driver there is no event.
        /// </summary>
        public static void SubscribeFrameClosedByUser(IUnityDriver driver, object target, string handlerName)
        {
            if (driver == null)
            {
                return;
            }

            EventInfo frameClosed = driver.GetType().GetEvent(FRAME_CLOSED_BY_USER_EVENT);
            MethodInfo handler = target.GetType().GetMethod(handlerName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            frameClosed.AddEventHandler(driver, Delegate.CreateDelegate(frameClosed.EventHandlerType, target, handler));
        }
    }
}
