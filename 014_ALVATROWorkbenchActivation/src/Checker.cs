using System;

namespace ALVATRO.Workbench.Activation
{
    internal interface IChecker
    {
        string ReferenceSite { get; }
        void SaveActivationKey(string activationKey);
        /// <summary>
        /// Reports the trial state and fills in the remaining time.
        /// </summary>
        TrialState Check(out TimeSpan remaining);
    }

    internal enum TrialState
    {
        Ok = 0,
        TrialPeriodExpired = 1,
        AwaitingActivationKey = 2
    }
}
