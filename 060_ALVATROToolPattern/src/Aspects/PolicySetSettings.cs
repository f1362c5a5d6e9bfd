using System;
using System.Collections.Generic;
namespace ALVATRO.ToolPattern.Aspects
{
	/// <summary>
	/// Maps policy name to enabled flag; this is the shape stored under the interception parameter.
	/// </summary>
	public class PolicySetSettings : System.Collections.Generic.Dictionary<string, bool>
	{
		public PolicySetSettings()
		{
		}
		public PolicySetSettings(ALVATRO.ToolPattern.Aspects.PolicySet policySet)
		{
			ALVATRO.ToolPattern.Requires.NotNull<ALVATRO.ToolPattern.Aspects.PolicySet>(policySet, "policySet");
			foreach (ALVATRO.ToolPattern.Aspects.IInterceptionPolicy current in policySet)
			{
				// The indexer is used, so a repeated name keeps the last policy's state and does
				// not throw.
				base[current.Name] = current.Enabled;
			}
		}
	}
	/// <summary>
	/// Represents a rule driven policy.
	/// </summary>
	public class RuleDrivenPolicy : ALVATRO.ToolPattern.Aspects.PolicyBase
	{
		/// <summary>
		/// May be null, in which case the policy never matches.
		/// </summary>
		private readonly ALVATRO.ToolPattern.Aspects.IMatchingRule[] matchingRules;
		/// <summary>
		/// Creates an instance of <see cref="T:ALVATRO.ToolPattern.Aspects.RuleDrivenPolicy" />.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="matchingRules"></param>
		/// <param name="interceptors"></param>
		public RuleDrivenPolicy(string name, ALVATRO.ToolPattern.Aspects.IMatchingRule[] matchingRules, ALVATRO.ToolPattern.Aspects.IInterceptor[] interceptors) : base(name, interceptors)
		{
			ALVATRO.ToolPattern.Requires.NullOrNotNullElements<ALVATRO.ToolPattern.Aspects.IMatchingRule>(matchingRules, "matchingRules");
			this.matchingRules = matchingRules;
		}
		/// <summary>
		/// Determines if the specified <paramref name="targetType" /> and <paramref name="method" /> match this policy.
		/// </summary>
		/// <param name="targetType"></param>
		/// <param name="method"></param>
		/// <returns></returns>
		public override bool Matches(System.Type targetType, System.Reflection.MethodBase method)
		{
			// Every rule must match (AND). An empty rule array matches every method, while a null
			// one matches none.
			if (this.matchingRules != null)
			{
				ALVATRO.ToolPattern.Aspects.IMatchingRule[] array = this.matchingRules;
				for (int i = 0; i < array.Length; i++)
				{
					ALVATRO.ToolPattern.Aspects.IMatchingRule matchingRule = array[i];
					if (!matchingRule.Matches(targetType, method))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
	}
}
