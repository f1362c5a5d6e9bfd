/*
 * Builds state machines with JaldaVex.Business's own bootstrap from XML written to a temporary
 * file, and also builds machines by hand to test guards, nested states, copying and failing
 * handlers. The constructor writes the file, registers an accessor for it and a shared event
 * broker, runs the bootstrap found by name through reflection, and subscribes OnCompleted to
 * ProjectStateChanged. Completions of the Project machine therefore collect in the completed list.
 * Configured machines are resolved from the container by their Id, and the asserts show a
 * configured state's Data is its Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.Events;
using JaldaVex.Business;
using JaldaVex.Business.Interfaces;
using Microsoft.Practices.Unity;
using Xunit;

namespace JaldaVex.Tests
{
    /// <summary>
    /// State machines built by JaldaVex.Business's bootstrap from the "statemachinesection" section.
    /// </summary>
    public class StateMachineTests : IDisposable
    {
        /// <summary>
        /// Project publishes ProjectStateChanged after each transition. Silent names no completion
        /// event, and one test checks it still builds and runs. Each machine starts in its
        /// InitialStateId.
        /// </summary>
        private const string Config = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <section name=""statemachinesection"" type=""JaldaVex.Business.StateMachines.Configuration.StateMachinesConfigurationSection, JaldaVex.Business"" />
  </configSections>
  <statemachinesection>
    <StateMachines>
      <StateMachine Id=""Project"" InitialStateId=""Closed"" TransitionCompletedEvent=""ProjectStateChanged"">
        <States>
          <State Id=""Closed"" />
          <State Id=""Opened"" />
          <State Id=""Modified"" />
        </States>
        <Transitions>
          <Transition EventId=""Open"" SourceStateId=""Closed"" DestinationStateId=""Opened"" />
          <Transition EventId=""Edit"" SourceStateId=""Opened"" DestinationStateId=""Modified"" />
          <Transition EventId=""Save"" SourceStateId=""Modified"" DestinationStateId=""Opened"" />
          <Transition EventId=""Close"" SourceStateId=""Opened"" DestinationStateId=""Closed"" />
        </Transitions>
      </StateMachine>
      <StateMachine Id=""Silent"" InitialStateId=""Idle"">
        <States>
          <State Id=""Idle"" />
          <State Id=""Busy"" />
        </States>
        <Transitions>
          <Transition EventId=""Start"" SourceStateId=""Idle"" DestinationStateId=""Busy"" />
        </Transitions>
      </StateMachine>
    </StateMachines>
  </statemachinesection>
</configuration>";

        /// <summary>
        /// Unique file for each instance; Dispose deletes it.
        /// </summary>
        private readonly string configFile = Path.Combine(Path.GetTempPath(), "jaldavex-statemachines-" + Guid.NewGuid().ToString("N") + ".config");
        private readonly IUnityContainer container = TestContainer.Create();
        private readonly IEventBroker broker = new EventBroker();
        /// <summary>
        /// Filled by OnCompleted in the order the broker delivers completions.
        /// </summary>
        private readonly List<JaldaVexTransitionCompletedEventArgs> completed = new List<JaldaVexTransitionCompletedEventArgs>();

        public StateMachineTests()
        {
            File.WriteAllText(configFile, Config);
            container.RegisterInstance<IConfigurationAccessor>(new FileConfigurationAccessor(configFile));
            // The same broker instance is also passed to the hand-built machines in later tests.
            container.RegisterInstance<IEventBroker>(broker);

            // The component's bootstrap, as the program's start runs it.
            Type bootstrap = typeof(JaldaVexStateMachine<>).Assembly.GetType("JaldaVex.Business.Hosting.DefaultBootstrap", true);
            ((IConfigure<IUnityContainer>)Activator.CreateInstance(bootstrap, true)).Configure(container);

            // Only the Project machine names ProjectStateChanged, so transitions of Silent never
            // reach the list.
            broker.RegisterSubscriber("ProjectStateChanged", this, "OnCompleted");
        }

        public void Dispose()
        {
            File.Delete(configFile);
        }

        public void OnCompleted(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the broker delivers any other kind of
            // EventArgs.
            completed.Add((JaldaVexTransitionCompletedEventArgs)e);
        }

        private IJaldaVexStateMachineForConfig<string> Machine(string id)
        {
            // The name must match a StateMachine Id in the section.
            return container.Resolve<IJaldaVexStateMachineForConfig<string>>(id);
        }

        [Fact]
        public void ConfiguredMachineMovesOnEventsAndPublishesItsCompletion()
        {
            var machine = Machine("Project");
            Assert.Equal("Closed", machine.CurrentState.Data);

            machine.Transition("Open");
            machine.Transition("Edit");

            Assert.Equal("Modified", machine.CurrentState.Data);
            Assert.Equal(2, completed.Count);
            // Both IDs are string hash codes, of the destination state and of the event name. They
            // are compared with values computed in the same process.
            Assert.Equal("Modified".GetHashCode(), completed[1].StateID);
            Assert.Equal("Edit".GetHashCode(), completed[1].EventID);
            Assert.Equal("Transition processed.", completed[1].ActionResult);
            Assert.Null(completed[1].Error);
        }

        [Fact]
        public void EventWithoutTransitionFromTheCurrentStateIsIgnored()
        {
            var machine = Machine("Project");

            // Save is defined only from Modified. From Closed it changes nothing and publishes no
            // completion.
            machine.Transition("Save");

            Assert.Equal("Closed", machine.CurrentState.Data);
            Assert.Empty(completed);
        }

        [Fact]
        public void MachineWithoutCompletionEventIsBuiltAndRuns()
        {
            var machine = Machine("Silent");

            machine.Transition("Start");

            Assert.Equal("Busy", machine.CurrentState.Data);
        }

        [Fact]
        public void GuardDecidesAndEventsGoUpToTheEnclosingState()
        {
            var machine = new JaldaVexStateMachineForConfig<string>(broker);
            var log = new List<string>();
            JaldaVexEntryHandler<string> entry = s => log.Add("enter " + s.Data);
            JaldaVexExitHandler<string> exit = s => log.Add("exit " + s.Data);
            var running = machine.AddState("Running", "Running", entry, exit);
            var fast = machine.AddState("Fast", "Fast", entry, exit);
            var slow = machine.AddState("Slow", "Slow", entry, exit);
            machine.AddState("Stopped", "Stopped", entry, exit);
            // Fast and Slow become substates of Running. Initializing with Running ends in Fast,
            // as the first assert after the denied Brake shows.
            running.AddSubState(fast);
            running.AddSubState(slow);
            bool allowed = false;
            // The lambda reads the captured allowed each time the event fires, so setting it to
            // true later changes the outcome.
            machine.AddTransition("Brake", args => allowed, "Fast", "Slow");
            machine.AddTransition("Stop", "Running", "Stopped");
            machine.Initialize("Running");

            machine.Transition("Brake");
            Assert.Equal("Fast", machine.CurrentState.Data);

            allowed = true;
            machine.Transition("Brake");
            Assert.Equal("Slow", machine.CurrentState.Data);

            log.Clear();
            // Stop is defined only on Running, so from Slow the event goes up to the enclosing
            // state. The log shows the substate exits before its parent, and then Stopped is
            // entered.
            machine.Transition("Stop");
            Assert.Equal("Stopped", machine.CurrentState.Data);
            Assert.Equal(new[] { "exit Slow", "exit Running", "enter Stopped" }, log);
        }

        [Fact]
        public void CopiedMachineKeepsTheGuardOfATransition()
        {
            var machine = new JaldaVexStateMachineForConfig<string>(broker);
            machine.AddState("Fast", "Fast", null, null);
            machine.AddState("Slow", "Slow", null, null);
            machine.AddTransition("Brake", args => false, "Fast", "Slow");
            machine.Initialize("Fast");

            // The copy is built from the configured machine. Brake still refuses there, so the
            // guard was carried over.
            var copy = new JaldaVexStateMachineForConfig<string>(machine);
            copy.Transition("Brake");

            Assert.Equal("Fast", copy.CurrentState.Data);
        }

        [Fact]
        public void FailingHandlerIsReportedInTheCompletion()
        {
            var machine = new JaldaVexStateMachineForConfig<string>(broker);
            machine.AddState("A", "A", null, null);
            // B's entry handler throws when Go enters B.
            machine.AddState("B", "B", s => { throw new InvalidOperationException("entry failed"); }, null);
            machine.AddTransition("Go", "A", "B");
            machine.Initialize("A");
            JaldaVexTransitionCompletedEventArgs result = null;
            // This subscribes to the machine's own event, not through the broker.
            machine.TransitionCompleted += (sender, e) => result = e;

            machine.Transition("Go");

            // Transition did not throw, and the entry handler's exception arrives as Error in the
            // completion args.
            Assert.IsType<InvalidOperationException>(result.Error);
        }
    }
}
