/*
 * Carries the outcome of an operation as a success flag plus a list of IEvent issues. Static
 * factories build results from strings or ErrorEnum values and tag each issue with the calling
 * assembly's name, the "UserLog" family and infinite duration. ErrorEnum issues take their type
 * from the prefix of the enum name and their text from translated resources. Raise later pushes
 * the issues out, but only for results that did not succeed.
 */
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MELSALIO.Common.ExcelLibray;

namespace MELSALIO.Common.Utilities
{
    public class OperationResult : IOperationResult
    {
        #region Properties

        private bool _IsOperationSuccessful;
        private List<IEvent> _EventList;

        #endregion

        #region Constructors and Destructors

        public OperationResult()
        {
            // Starts with an empty list so AddEvent works on a fresh instance; results built by
            // the factories get their own new list instead.
            IssueList = new List<IEvent>();
        }

        #endregion

        #region IOperationResult Membres

        public bool IsOperationSuccessful
        {
            get
            {
                return _IsOperationSuccessful;
            }
            set
            {
                _IsOperationSuccessful = value;
            }
        }

        public List<IEvent> IssueList
        {
            get
            {
                return _EventList;
            }
            set
            {
                _EventList = value;
            }
        }

        public static IOperationResult GetGoodOperationResult()
        {
            // No issue list is passed, so the result has an empty IssueList and the event type
            // argument goes unused.
            return OperationResult.ForgeOperationResult(true, Assembly.GetCallingAssembly().GetName().Name, null, EventType.Error);
        }

        public static IOperationResult GetGoodOperationResultWithWarnings(IEnumerable<string> issueList)
        {
            // These issues are Error events on a successful result, so Raise never fires them;
            // they can be seen only through IssueList.
            return OperationResult.ForgeOperationResult(true, Assembly.GetCallingAssembly().GetName().Name, issueList);
        }

        public static IOperationResult GetBadOperationResult(IEnumerable<string> issueList)
        {
            return OperationResult.ForgeOperationResult(false, Assembly.GetCallingAssembly().GetName().Name, issueList);
        }

        public static IOperationResult GetBadOperationResult(string issue)
        {
            // Wraps the single message in a one-element list, so even a null message yields one
            // issue.
            return OperationResult.ForgeOperationResult(false, Assembly.GetCallingAssembly().GetName().Name, new List<string>() { issue });
        }

        public static IOperationResult GetGoodOperationResultWithWarnings(ErrorEnum error)
        {
            return OperationResult.ForgeOperationResult(false, error, Assembly.GetCallingAssembly().GetName().Name);
        }

        public static IOperationResult GetBadOperationResult(ErrorEnum error)
        {
            return OperationResult.ForgeOperationResult(false, error, Assembly.GetCallingAssembly().GetName().Name);
        }

        public void AddEvent(string issue, EventType eventType = EventType.Error)
        {
            // GetCallingAssembly here names the assembly whose code called AddEvent, and that name
            // becomes the event's module name.
            var e = new Event { Message = issue, Family = "UserLog", ModuleName = Assembly.GetCallingAssembly().GetName().Name, Type = eventType, Duration = (int)EventDuration.InfiniteDuration };
            IssueList.Add(e);
        }

        public void Raise()
        {
            // A successful result raises nothing, even when it holds warnings.
            if (_IsOperationSuccessful)
            {
                return;
            }

            foreach (var anIssue in IssueList)
            {
                anIssue.Raise();
            }
        }

        #region Methods

        private static IOperationResult ForgeOperationResult(bool result, ErrorEnum error, string callingAssembly = null)
        {
            var eventType = EventType.Error;
            // The prefix of the enum name picks the event type. ERROR, or no known prefix, gives
            // Error; WARNING gives Warning; INFO and NOTIFICATION give Information. For example, a
            // member whose name starts with WARNING yields a Warning event.
            if (error.ToString().StartsWith("ERROR"))
            {
                eventType = EventType.Error;
            }
            if (error.ToString().StartsWith("WARNING"))
            {
                eventType = EventType.Warning;
            }
            if (error.ToString().StartsWith("INFO"))
            {
                eventType = EventType.Information;
            }
            if (error.ToString().StartsWith("NOTIFICATION"))
            {
                eventType = EventType.Information;
            }

            var issue = string.Empty;
            try
            {
                // The enum name is used as the resource key, and the name itself becomes the text
                // only when the lookup throws.
                issue = Resources.Translations.ResourceManager.GetString(error.ToString());
            }
            catch
            {
                issue = error.ToString();
            }

            return OperationResult.ForgeOperationResult(result, callingAssembly, new List<string>() { issue }, eventType);
        }

        private static IOperationResult ForgeOperationResult(bool result, string callingAssembly = null,
            IEnumerable<string> issueList = null, EventType eventType = EventType.Error)
        {
            // A new list replaces the one the constructor created.
            var resultObj = new OperationResult
            {
                IsOperationSuccessful = result,
                IssueList = new List<IEvent>()
            };

            if (issueList != null)
            {
                // Each message becomes its own event with the same module name and type; a null
                // sequence leaves the list empty.
                foreach (var anIssue in issueList.Select(issue => OperationResult.ForgeIssue(issue, callingAssembly, eventType)))
                {
                    resultObj.IssueList.Add(anIssue);
                }
            }
            return resultObj;
        }

        public static  void AddIssue(IOperationResult opResult, string message, string callingAssembly = null,
            EventType eventType = EventType.Error)
        {
            // Issues added to a successful result are discarded without notice.
            if (opResult.IsOperationSuccessful)
            {
                return;
            }

            opResult.IssueList.Add(ForgeIssue(message, callingAssembly, eventType));
        }

        public static IEvent  ForgeIssue(string message, string callingAssembly = null,
            EventType eventType = EventType.Error)
        {
            return new Event {Message = message, Family = "UserLog", ModuleName = callingAssembly, Type = eventType, Duration = (int)EventDuration.InfiniteDuration };
        }

        #endregion

        #endregion
    }
}
