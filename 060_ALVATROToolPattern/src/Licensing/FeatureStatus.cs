/*
 * Keeps a table of on/off flags, one for each value of the enum TFeature, with one shared instance
 * for each derived TStatus, reached through Current. A subclass decides each flag in
 * Initialize(TFeature). Calling the protected Initialize() evaluates every enum value and
 * publishes the results under the same lock the indexer takes.
 */
namespace ALVATRO.ToolPattern.Licensing
{
    using System;
    using System.Collections.Generic;

    using ALVATRO.ToolPattern.ComponentModel;

    public abstract class FeatureStatus<TFeature, TStatus> : PropertyChangedBase 
        where TFeature : struct, IConvertible 
        where TStatus : FeatureStatus<TFeature, TStatus>, new()
    {
        /// <summary>
        /// Created once for each closed generic type. A non-enum TFeature makes the constructor
        /// throw, so the first access to Current fails with a type initializer exception.
        /// </summary>
        private static readonly TStatus current = new TStatus();

        private readonly Dictionary<TFeature, bool> dictionary;
        private readonly object sync = new object();

        protected FeatureStatus()
        {
            if (typeof(TFeature).IsEnum)
            {
                this.dictionary = new Dictionary<TFeature, bool>();
            }
            else
            {
                throw ExceptionBuilder.InvalidOperation(Messages.EnumExpected, typeof(TFeature));
            }
        }

        public static TStatus Current
        {
            get
            {
                return FeatureStatus<TFeature, TStatus>.current;
            }
        }

        public bool this[TFeature feature]
        {
            get
            {
                lock (this.sync)
                {
                    bool result;
                    // A feature that has not been initialized reads as false.
                    return this.dictionary.TryGetValue(feature, out result) ? result : false;
                }
            }
        }

        protected void Initialize()
        {
            Array values = Enum.GetValues(typeof(TFeature));

            // Results are computed into a local dictionary outside the lock, so the abstract calls
            // never run while readers are blocked. Only the copy into the shared dictionary is
            // locked.
            var status = new Dictionary<TFeature, bool>();
            for (int i = 0; i < values.Length; i++)
            {
                var feature = (TFeature)values.GetValue(i);
                status[feature] = this.Initialize(feature);
            }

            lock (this.sync)
            {
                foreach (TFeature feature in status.Keys)
                {
                    this.dictionary[feature] = status[feature];
                }
            }
        }

        protected abstract bool Initialize(TFeature feature);
    }
}
