/*
 * Decides which performance-logging advices to register for one method. SetAttribute keeps the
 * TargetMarker it receives, and AddAdvices reads it, so the marker must be set first; without one
 * nothing is registered. Strategy flags select samples at entry, before and after calls, before
 * and after object creation, and successful exit. Each selected sample becomes its own advice for
 * this method and join point kind. IsSnapshot separately adds a snapshot save on the always-run
 * exit path. All samples are emitted through PerformanceInjector.WeaveAddSample using this
 * method's module, type and method names.
 */
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;
using ALVATRO.ToolPattern.Logging.Performance;

namespace ALVATRO.ToolPattern.Aspects.Performance
{
    /// <summary>
    ///   Advisor for performance logging.
    /// </summary>
    public class PerformanceAdvisor : IAdvisor<PerformanceInjector>
    {
        private readonly MethodDefDeclaration method;
        /// <summary>
        /// Stays null until SetAttribute receives a TargetMarker, which makes AddAdvices a no-op.
        /// </summary>
        private TargetMarker targetMarker;

        internal PerformanceAdvisor(MethodDefDeclaration method)
        {
            this.method = method;
        }

        /// <summary>
        ///   Sets the attribute.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        public void SetAttribute(object attribute)
        {
            // Attributes of any other type are ignored; a later marker replaces an earlier one.
            var marker = attribute as TargetMarker;
            if (marker != null)
            {
                targetMarker = marker;
            }
        }

        public void RefineAttributes()
        {
        }

        /// <summary>
        ///   Adds the advices.
        /// </summary>
        /// <param name="weaver">The weaver.</param>
        /// <param name="injector">The injector.</param>
        public void AddAdvices(Weaver weaver, PerformanceInjector injector)
        {
            if (targetMarker != null)
            {
                // A None strategy suppresses sampling only; the snapshot check below does not
                // depend on it.
                if (targetMarker.Strategy != LoggingStrategy.None)
                {
                    AddSampleAdvices(weaver, injector);
                }

                if (targetMarker.IsSnapshot)
                {
                    AddSnapshotAdvice(weaver, injector);
                }
            }
        }

        private void AddSampleAdvices(Weaver weaver, PerformanceInjector injector)
        {
            // Entry and exit samples are added only when the strategy has the matching Enter or
            // Exit flag set.
            if ((targetMarker.Strategy & LoggingStrategy.Enter) == LoggingStrategy.Enter)
                AddSampleAdvice(weaver, injector, LoggingPoint.Enter, JoinPointKinds.BeforeMethodBody);
            // Each body-level flag is checked inside AddBodySampleAdvice, so these calls register
            // nothing when their flag is absent.
            AddBodySampleAdvice(weaver, injector, LoggingStrategy.BeforeCall,
                                LoggingPoint.BeforeCall, JoinPointKinds.BeforeCall);
            AddBodySampleAdvice(weaver, injector, LoggingStrategy.AfterCall,
                                LoggingPoint.AfterCall, JoinPointKinds.AfterCall);
            AddBodySampleAdvice(weaver, injector, LoggingStrategy.BeforeNew,
                                LoggingPoint.BeforeNew, JoinPointKinds.BeforeNewObject);
            AddBodySampleAdvice(weaver, injector, LoggingStrategy.AfterNew,
                                LoggingPoint.AfterNew, JoinPointKinds.AfterNewObject);
            if ((targetMarker.Strategy & LoggingStrategy.Exit) == LoggingStrategy.Exit)
                AddSampleAdvice(weaver, injector, LoggingPoint.Exit, JoinPointKinds.AfterMethodBodySuccess);
        }

        private void AddSampleAdvice(Weaver weaver, PerformanceInjector injector,
                                     LoggingPoint point, JoinPointKinds kind)
        {
            // Both slots hold the same sample; MethodBoundaryAdvice runs WeaveBefore only for
            // BeforeMethodBody and WeaveAfter only for AfterMethodBodySuccess, so the registered
            // kind picks one. The target name is empty because entry and exit have no callee. Exit
            // is therefore sampled only on normal return, not when an exception leaves the method.
            var advice = new MethodBoundaryAdvice(0)
            {
                WeaveBefore = writer =>
                injector.WeaveAddSample(writer,
                                        method.Module.Name,
                                        method.DeclaringType.Name,
                                        method.Name,
                                        string.Empty,
                                        point),
                WeaveAfter = writer =>
                injector.WeaveAddSample(writer,
                                        method.Module.Name,
                                        method.DeclaringType.Name,
                                        method.Name,
                                        string.Empty,
                                        point)
            };

            weaver.AddMethodLevelAdvice(advice, new[] { method }, kind, null);
        }

        private void AddBodySampleAdvice(Weaver weaver, PerformanceInjector injector,
                                         LoggingStrategy strategy, LoggingPoint point, JoinPointKinds kind)
        {
            // Every bit of the requested flag must be set in Strategy, otherwise no advice is
            // added for that point.
            if ((targetMarker.Strategy & strategy) != strategy)
                return;

            // The lambda parameter named method shadows the field: this.method is the advised
            // method, while method is the callee name resolved by MethodBodyAdvice.
            var advice = new MethodBodyAdvice(0)
            {
                WeaveCall = (writer, method) =>
                injector.WeaveAddSample(writer,
                                        this.method.Module.Name,
                                        this.method.DeclaringType.Name,
                                        this.method.Name,
                                        method,
                                        point),
                WeaveNew = (writer, objName) =>
                injector.WeaveAddSample(writer,
                                        this.method.Module.Name,
                                        this.method.DeclaringType.Name,
                                        this.method.Name,
                                        objName,
                                        point)
            };

            // WeaveCall and WeaveNew are both set, but MethodBodyAdvice chooses by join point
            // kind, so only one runs for the registered kind.
            weaver.AddMethodLevelAdvice(advice, new[] { this.method }, kind, null);
        }

        private void AddSnapshotAdvice(Weaver weaver, PerformanceInjector injector)
        {
            string snapshotName = targetMarker.SnapshotName;
            // The default name combines module, type and method, e.g. module Core, type Order,
            // method Save gives "[Core]Order(Save)".
            if (string.IsNullOrEmpty(snapshotName))
                snapshotName = string.Format("[{0}]{1}({2})", method.Module.Name, method.DeclaringType.Name,
                                             method.Name);

            var advice = new MethodBoundaryAdvice(0)
            {
                WeaveFinally = writer => injector.WeaveSaveSnapshot(writer, snapshotName)
            };

            // AfterMethodBodyAlways saves the snapshot whether the method returns normally or
            // throws.
            weaver.AddMethodLevelAdvice(advice, new[] { method }, JoinPointKinds.AfterMethodBodyAlways, null);
        }
    }
}
