/*
 * Records configured performance targets at module, type and method level, plus named snapshot
 * points, and resolves a marker for any method. Lookup keys are comma-joined names, so a target
 * with module M, type T and method X is stored under "M", "M,T" and "M,T,X". GetMarker walks from
 * the broadest key to the narrowest, letting each match overwrite the strategy. It then adds
 * snapshot data and falls back to a shared default marker.
 */
using System;
using System.Collections.Generic;
using PostSharp.Sdk.CodeModel;

namespace ALVATRO.ToolPattern.Aspects.Performance
{
    public class TargetsMap
    {
        /// <summary>
        /// Returned for every method with no matching target or snapshot, so all such methods share
        /// this one instance.
        /// </summary>
        private readonly TargetMarker defaultMarker = new TargetMarker();
        private Dictionary<string, LoggingTarget> moduleTargets;
        private Dictionary<string, LoggingTarget> typeTargets;
        private Dictionary<string, LoggingTarget> methodTargets;
        private Dictionary<string, string> snapshots;

        /// <summary>
        /// The first target registered under a key wins, and later targets with the same key are
        /// ignored silently. Empty or null parts are skipped, so a target with only Type "T" is
        /// stored under "T" alone, a key GetMarker also looks up.
        /// </summary>
        public void AddTarget(LoggingTarget target)
        {
            string moduleKey = target.Module;
            if (!String.IsNullOrEmpty(moduleKey))
            {
                if (moduleTargets == null)
                { moduleTargets = new Dictionary<string, LoggingTarget>(); }
                if (!moduleTargets.ContainsKey(moduleKey))
                { moduleTargets.Add(moduleKey, target); }
            }
            if (!String.IsNullOrEmpty(target.Type))
            {
                if (typeTargets == null)
                { typeTargets = new Dictionary<string, LoggingTarget>(); }
                // moduleKey is extended in place, so the method key below builds on the module and
                // type parts added here.
                if (!String.IsNullOrEmpty(moduleKey))
                { moduleKey += ","; }
                moduleKey += target.Type;
                if (!typeTargets.ContainsKey(moduleKey))
                { typeTargets.Add(moduleKey, target); }
            }
            if (!String.IsNullOrEmpty(target.Method))
            {
                if (methodTargets == null)
                { methodTargets = new Dictionary<string, LoggingTarget>(); }
                if (!String.IsNullOrEmpty(moduleKey))
                { moduleKey += ","; }
                moduleKey += target.Method;
                if (!methodTargets.ContainsKey(moduleKey))
                { methodTargets.Add(moduleKey, target); }
            }
        }

        /// <summary>
        /// Unlike AddTarget, all three names are required, and a repeated module, type and method
        /// combination throws instead of being ignored.
        /// </summary>
        public void AddSnapshotTarget(string moduleName, string typeName, string methodName, string snapshotName)
        {
            Requires.NotNullOrEmpty(moduleName, "moduleName");
            Requires.NotNullOrEmpty(typeName, "typeName");
            Requires.NotNullOrEmpty(methodName, "methodName");
            if (snapshots == null)
            { snapshots = new Dictionary<string, string>(); }
            string key = String.Format("{0},{1},{2}", moduleName, typeName, methodName);
            if (snapshots.ContainsKey(key))
            { throw ExceptionBuilder.ArgumentNotValid("snapshotName", Messages.SnapshotAlreadyExists, key); }
            snapshots.Add(key, snapshotName);
        }

        /// <summary>
        /// Order matters: each later match replaces the Strategy set by an earlier one, so the most
        /// specific key found decides. For module "M", type "T" and method "X" the keys tried are
        /// "M", "M,T", "T", "M,T,X" and "X".
        /// </summary>
        internal object GetMarker(MethodDefDeclaration method)
        {
            TargetMarker marker = null;
            string moduleKey = method.Module.Name;
            marker = GetLevelMarker(moduleTargets, moduleKey, marker);

            moduleKey += "," + method.DeclaringType.Name;
            marker = GetLevelMarker(typeTargets, moduleKey, marker);

            marker = GetLevelMarker(typeTargets, method.DeclaringType.Name, marker);

            moduleKey += "," + method.Name;
            marker = GetLevelMarker(methodTargets, moduleKey, marker);

            marker = GetLevelMarker(methodTargets, method.Name, marker);

            marker = GetSnapshotMarker(method, marker);

            return marker ?? defaultMarker;
        }

        /// <summary>
        /// Tolerates a dictionary that was never created because no target of that level was added.
        /// The marker is created only on the first match.
        /// </summary>
        private TargetMarker GetLevelMarker(IDictionary<string, LoggingTarget> targets, string key, TargetMarker marker)
        {
            if (targets != null && targets.ContainsKey(key))
            {
                if (marker == null)
                {
                    marker = new TargetMarker();
                }
                marker.Strategy = targets[key].Strategy;
            }

            return marker;
        }

        /// <summary>
        /// Matches only the full module, type and method triple, and sets only the snapshot fields,
        /// leaving any Strategy chosen by the level lookups intact.
        /// </summary>
        private TargetMarker GetSnapshotMarker(MethodDefDeclaration method, TargetMarker marker)
        {
            if (snapshots != null)
            {
                string key = String.Format("{0},{1},{2}", method.Module.Name, method.DeclaringType.Name, method.Name);
                if (snapshots.ContainsKey(key))
                {
                    if (marker == null)
                    { marker = new TargetMarker(); }
                    marker.IsSnapshot = true;
                    marker.SnapshotName = snapshots[key];
                }
            }
            return marker;
        }
    }
}
