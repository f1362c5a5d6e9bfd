/*
 * Exercises the ErrorManagement singleton: the list of errors kept per function and the UserLog
 * events it raises on the shared event bus. Errors come in either as a full Error object through
 * SetError, or by id through AddErrorFromId, which takes level and function from a table. Because
 * the manager is a single shared instance, each test empties the list before adding to it. The
 * Environment collection keeps these tests from running alongside others on the same bus.
 */
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Utilities;
using Xunit;
using FunctionNames = MELSALIO.PSxBuilder.Utilities.Properties.Resources;

namespace MELSALIO.PSxBuilder.Tests
{
    /// <summary>
    /// The modules report functional errors through ErrorManagement: the error joins the list of the function it
    /// belongs to and is shown to the user as a UserLog event on the bus.
    /// </summary>
    [Collection("Environment")]
    public class ErrorManagementTests
    {
        public ErrorManagementTests()
        {
            BuilderEnvironment unused = TestBuilderEnvironment.Instance;
        }

        [Fact]
        public void ReportedErrorIsListedAndShownToTheUser()
        {
            List<IEvent> shown = new List<IEvent>();
            // Catches only Warning events of the user log family, which is how a reported error
            // reaches the user.
            ApplicationContext.EventManager.Subscribe(new EventEnabler(
                new EventPattern(EventType.Warning, EventFamilies.USER_LOG, (raised, context) => shown.Add(raised))));
            IErrorManager errors = ErrorManagement.GetInstance();
            errors.CleanErrorList();

            // The error carries its id, level, message, the function it belongs to and its
            // severity; the function is what cleaning by function matches on.
            errors.SetError(new Error(ErrorEnum.ERROR_ID_NO_ACCESSORIES, ErrorLevelEnum.ERROR_WARNING, "No accessory for the rack",
                                      FunctionNames.ACCESSORIES_FUNCTION, ErrorSeverityEnum.ERROR_USER_INFO));

            // The list holds exactly the one error, and the bus saw exactly one matching event,
            // carrying the error's message.
            IError listed = Assert.Single(errors.GetErrorList());
            Assert.Equal(ErrorEnum.ERROR_ID_NO_ACCESSORIES, listed.Id);
            IEvent theEvent = Assert.Single(shown);
            Assert.Equal("No accessory for the rack", theEvent.Message);
        }

        [Fact]
        public void ErrorOfTheTableIsAddedWithItsLevelAndFunction()
        {
            IErrorManager errors = ErrorManagement.GetInstance();
            errors.CleanErrorList();

            // Only the id is given; the level and the function come from the table entry for that
            // id.
            errors.AddErrorFromId(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE);

            IError listed = Assert.Single(errors.GetErrorList());
            Assert.Equal(ErrorLevelEnum.ERROR_CRITICAL, listed.Category);
            Assert.Equal(FunctionNames.AUTO_CONFIGURATION_FUNCTION, listed.Location);
        }

        [Fact]
        public void StbErrorOfTheTableIsAddedAsItself()
        {
            IErrorManager errors = ErrorManagement.GetInstance();
            errors.CleanErrorList();

            // The STB entry of the table maps to the V3 configurator function.
            errors.AddErrorFromId(ErrorEnum.ERROR_ID_STB_NO_INTER_SEGMENT_CABLE_CONFIGURED);

            IError listed = Assert.Single(errors.GetErrorList());
            Assert.Equal(FunctionNames.V3_CONFIGURATOR_FUNCTION, listed.Location);
        }

        [Fact]
        public void CleaningAFunctionKeepsTheErrorsOfTheOthers()
        {
            IErrorManager errors = ErrorManagement.GetInstance();
            errors.CleanErrorList();
            errors.AddErrorFromId(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE);
            errors.AddErrorFromId(ErrorEnum.ERROR_ID_NO_ACCESSORIES);

            // Removes only the errors whose function matches. NO_ACCESSORIES has a different
            // function in the table, so it stays.
            errors.CleanErrorsFromFunction(FunctionNames.AUTO_CONFIGURATION_FUNCTION);

            Assert.Equal(new[] { ErrorEnum.ERROR_ID_NO_ACCESSORIES }, errors.GetErrorList().Select(e => e.Id).ToArray());
        }

        [Fact]
        public void CleaningAFunctionKeepsTheErrorsOfTheOthersShown()
        {
            // The log as the root controllers keep it: cleared on "ClearLog", filled by "UserLog".
            List<string> shown = new List<string>();
            // Mirrors a shown log: a ClearLog empties it and each UserLog appends its message.
            EventEnabler log = new EventEnabler(
                new EventPattern { Family = "UserLog", OnEventRaised = (raised, context) => shown.Add(raised.Message) },
                new EventPattern { Family = "ClearLog", OnEventRaised = (raised, context) => shown.Clear() });
            ApplicationContext.EventManager.Subscribe(log);
            try
            {
                IErrorManager errors = ErrorManagement.GetInstance();
                errors.CleanErrorList();
                errors.SetError(new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE, ErrorLevelEnum.ERROR_CRITICAL, "Too many devices",
                                          FunctionNames.AUTO_CONFIGURATION_FUNCTION, ErrorSeverityEnum.ERROR_AVERTING_SOLUTION));
                errors.SetError(new Error(ErrorEnum.ERROR_ID_NO_ACCESSORIES, ErrorLevelEnum.ERROR_WARNING, "No accessory for the rack",
                                          FunctionNames.ACCESSORIES_FUNCTION, ErrorSeverityEnum.ERROR_USER_INFO));

                errors.CleanErrorsFromFunction(FunctionNames.AUTO_CONFIGURATION_FUNCTION);

                // After cleaning, the log must hold only the error still in the list. Given the
                // handlers above, the removed error's message must have been cleared and not shown
                // again.
                Assert.Equal(new[] { "No accessory for the rack" }, shown.ToArray());
            }
            finally
            {
                // Unsubscribed in finally so later tests on the shared bus do not feed this list.
                ApplicationContext.EventManager.Unsubscribe(log);
            }
        }
    }
}
