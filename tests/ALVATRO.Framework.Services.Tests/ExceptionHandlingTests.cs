/*
 * Writes a temporary configuration file with a single policy, "Ui", and loads it into a policy
 * container. The facts then check handler order, post-handling actions, exception replacement and
 * mapping by exception type. RecordingHandler and its configuration element let the file name a
 * test handler. Each handler appends "name:message" to a static log that the constructor clears
 * before each fact. The file is deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using ALVATRO.Framework.ExceptionHandling.Configuration;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ContainerModel;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using Xunit;

namespace ALVATRO.Framework.Services.Tests
{
    /// <summary>
    /// A handler of the tests: notes its name, and replaces the exception when it has a message.
    /// </summary>
    [ConfigurationElementType(typeof(RecordingHandlerData))]
    public class RecordingHandler : IExceptionHandler
    {
        /// <summary>
        /// Shared with the configuration element's static log; each handled exception appends one
        /// entry.
        /// </summary>
        private readonly List<string> log;
        private readonly string name;
        private readonly string replaceMessage;

        public RecordingHandler(List<string> log, string name, string replaceMessage)
        {
            this.log = log;
            this.name = name;
            this.replaceMessage = replaceMessage;
        }

        public Exception HandleException(Exception exception, Guid handlingInstanceId)
        {
            this.log.Add(this.name + ":" + exception.Message);
            // A null or empty replacement message passes the exception through unchanged.
            // Otherwise the original is wrapped as the inner exception, e.g. "Shielded" wrapping
            // the ArgumentNullException.
            return string.IsNullOrEmpty(this.replaceMessage) ? exception : new ApplicationException(this.replaceMessage, exception);
        }
    }

    /// <summary>
    /// Configuration element for RecordingHandler; the type attribute above ties the two together.
    /// </summary>
    public class RecordingHandlerData : ExceptionHandlerData
    {
        /// <summary>
        /// Static because the registration factory builds handlers from configuration with no
        /// access to the test instance; it persists across facts until cleared.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        [ConfigurationProperty("replaceMessage")]
        public string ReplaceMessage
        {
            // An absent attribute leaves the handler passing exceptions through, since both null
            // and empty count as no replacement.
            get { return (string)this["replaceMessage"]; }
        }

        public override IEnumerable<TypeRegistration> GetRegistrations(string namePrefix)
        {
            // The factory reads Name and ReplaceMessage when a handler is built; the registration
            // name comes from the prefix through BuildName.
            yield return new TypeRegistration<IExceptionHandler>(() => new RecordingHandler(Log, Name, ReplaceMessage)) { Name = BuildName(namePrefix) };
        }
    }

    public class ExceptionHandlingTests : IDisposable
    {
        /// <summary>
        /// Assembly-qualified name used by every handler entry in the file; it must match
        /// RecordingHandler's namespace and assembly.
        /// </summary>
        private const string Handler = "ALVATRO.Framework.Services.Tests.RecordingHandler, ALVATRO.Framework.Services.Tests";

        /// <summary>
        /// A unique file name per fact instance, removed again in Dispose.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        private readonly PolicyContainer policies = new PolicyContainer();

        public ExceptionHandlingTests()
        {
            // The log is static, so entries from earlier facts would otherwise remain.
            RecordingHandlerData.Log.Clear();
            // The file defines three entries under "Ui". InvalidOperationException has the
            // handlers first and second, with action None. ArgumentException has the handler
            // shield, which replaces with "Shielded", with action ThrowNewException. Exception has
            // the handler notify and no action. The default mapping sends
            // InvalidOperationException to "Ui".
            File.WriteAllText(this.path,
                "<?xml version=\"1.0\"?><configuration><configSections>" +
                "<section name=\"exceptionHandling\" type=\"ALVATRO.Framework.ExceptionHandling.Configuration.ExceptionHandlingSettings, ALVATRO.Framework.ExceptionHandling\" />" +
                "</configSections><exceptionHandling><exceptionPolicies>" +
                "<add name=\"Ui\"><exceptionTypes>" +
                "<add name=\"InvalidOperation\" type=\"System.InvalidOperationException, mscorlib\" postHandlingAction=\"None\"><exceptionHandlers>" +
                "<add name=\"first\" type=\"" + Handler + "\" /><add name=\"second\" type=\"" + Handler + "\" />" +
                "</exceptionHandlers></add>" +
                "<add name=\"Argument\" type=\"System.ArgumentException, mscorlib\" postHandlingAction=\"ThrowNewException\"><exceptionHandlers>" +
                "<add name=\"shield\" type=\"" + Handler + "\" replaceMessage=\"Shielded\" />" +
                "</exceptionHandlers></add>" +
                "<add name=\"Exception\" type=\"System.Exception, mscorlib\"><exceptionHandlers>" +
                "<add name=\"notify\" type=\"" + Handler + "\" />" +
                "</exceptionHandlers></add>" +
                "</exceptionTypes></add>" +
                "</exceptionPolicies><defaultPolicyMappings>" +
                "<add exceptionType=\"System.InvalidOperationException, mscorlib\" policyName=\"Ui\" />" +
                "</defaultPolicyMappings></exceptionHandling></configuration>");
            new ExceptionPolicyContainerConfigurator(new FileConfigurationAccessor(this.path)).Configure(this.policies);
        }

        public void Dispose()
        {
            File.Delete(this.path);
        }

        [Fact]
        public void ConfiguredPolicyRunsItsHandlersInOrderAndHandlesTheException()
        {
            // Neither handler sets a replacement message, so both see the original message in
            // order, and action None yields Handled.
            HandlingResult result = this.policies.Resolve("Ui").Handle(new InvalidOperationException("boom"));

            Assert.Equal(HandlingPostAction.Handled, result.PostAction);
            Assert.Equal(new[] { "first:boom", "second:boom" }, RecordingHandlerData.Log);
        }

        [Fact]
        public void ThrowNewExceptionRelaysTheExceptionTheHandlersReturned()
        {
            var original = new ArgumentNullException("value");

            // ArgumentNullException has no entry of its own; the fact expects its base type's
            // entry to apply, which produces the replaced exception with the original as inner.
            HandlingResult result = this.policies.Resolve("Ui").Handle(original);

            Assert.Equal(HandlingPostAction.Throw, result.PostAction);
            Assert.Equal("Shielded", result.ExceptionToThrow.Message);
            Assert.Same(original, result.ExceptionToThrow.InnerException);
        }

        [Fact]
        public void NotifyRethrowByDefaultLeavesTheExceptionNotHandled()
        {
            // FormatException only matches the Exception entry, so only notify runs; with no
            // configured action the result is Rethrow.
            HandlingResult result = this.policies.Resolve("Ui").Handle(new FormatException("bad"));

            Assert.Equal(HandlingPostAction.Rethrow, result.PostAction);
            Assert.Equal(new[] { "notify:bad" }, RecordingHandlerData.Log);
        }

        [Fact]
        public void DefaultMappingGivesThePolicyOfTheExceptionType()
        {
            // Resolving by exception type through the default mapping must give the very object
            // resolved by policy name.
            Assert.Same(this.policies.Resolve("Ui"), this.policies.Resolve(typeof(InvalidOperationException)));
        }
    }
}
