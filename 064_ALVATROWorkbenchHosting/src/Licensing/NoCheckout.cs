/*
 * Carries the CheckoutResult of a failed startup checkout, so the free and commercial screens,
 * which resolve an ICheckout, can be opened without a licence. Status is the only member it reads
 * back, and Dispose does nothing.
 */
using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Licensing;

namespace ALVATRO.Workbench.Hosting.Licensing
{
	internal class NoCheckout : ICheckout, IDisposable
	{
		private CheckoutResult status;

		internal CheckoutResult Status => status;

		public string ExpirationDate => throw ExceptionBuilder.NotImplemented();
		public uint ExpirationInDays => throw ExceptionBuilder.NotImplemented();
		public string FeatureName => throw ExceptionBuilder.NotImplemented();
		public string FeatureVersion => throw ExceptionBuilder.NotImplemented();
		public bool IsDetachedLicense => throw ExceptionBuilder.NotImplemented();
		public bool IsExpiringLicense => throw ExceptionBuilder.NotImplemented();
		public bool IsFloatingLicense => throw ExceptionBuilder.NotImplemented();
		public bool IsFreeLicense => throw ExceptionBuilder.NotImplemented();
		public bool IsTrialLicense => throw ExceptionBuilder.NotImplemented();
		public string IssueDate => throw ExceptionBuilder.NotImplemented();
		public string ProductName => throw ExceptionBuilder.NotImplemented();
		public string ProductVersion => throw ExceptionBuilder.NotImplemented();
		public string StartDate => throw ExceptionBuilder.NotImplemented();
		public event EventHandler Broken { add => throw ExceptionBuilder.NotImplemented(); remove => throw ExceptionBuilder.NotImplemented(); }

		/// <summary>
		/// Status is set only here and never reassigned in the class.
		/// </summary>
		internal NoCheckout(CheckoutResult status) => this.status = status;
		public void Dispose()
		{
		}
	}
}
