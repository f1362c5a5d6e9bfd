using System.Collections.Generic;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Data;
using CommonServiceLocator;
using JaldaVex.Business;
using Microsoft.Practices.Unity;
using Xunit;

namespace JaldaVex.Tests
{
    /// <summary>
    /// Global undo/redo: an edit recorded in the edit context through a GlobalUndoable is undone and redone by the
    /// context, which hands each committed value to the undo/redo participant.
    /// </summary>
    public class UndoRedoTests
    {
        private class Participant : IUndoRedoParticipant
        {
            public readonly List<string> Calls = new List<string>();

            public void Undo(object state)
            {
                Calls.Add("undo " + state);
            }

            public void Redo(object state)
            {
                Calls.Add("redo " + state);
            }
        }

        public UndoRedoTests()
        {
            var container = TestContainer.Create();
            container.RegisterInstance<ILocalizationProvider>(new NoLocalization());
            ServiceLocator.SetLocatorProvider(() => container);
        }

        // The edit context listens to culture changes through a WeakEventManager, whose CurrentManager Mono's
        // WindowsBase does not implement: the context cannot be built under Mono. Runs on .NET Framework.
        [Fact(Skip = "EditContext needs WeakEventManager.CurrentManager, not implemented by Mono")]
        public void EditIsUndoneAndRedoneThroughTheEditContext()
        {
            var context = new EditContext();
            var participant = new Participant();
            var action = new EditAction(context, () => "Rename rack");
            int changes = 0;
            var edit = new GlobalUndoable(action, () => changes++, participant, "Rack 2");

            ((IEditAction)action).Changed(edit, "Rack 1");
            Assert.True(context.CanUndo);
            Assert.Equal(new[] { "Rename rack" }, context.UndoActions);

            context.Undo();
            Assert.False(context.CanUndo);
            Assert.True(context.CanRedo);

            context.Redo();
            Assert.True(context.CanUndo);
            Assert.Equal(new[] { "undo Rack 1", "redo Rack 2" }, participant.Calls);
            Assert.Equal(2, changes);
        }
    }
}
