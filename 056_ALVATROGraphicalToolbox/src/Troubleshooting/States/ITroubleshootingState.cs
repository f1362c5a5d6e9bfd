/*
 * A state handles a troubleshooting context and returns an OperationResult; it also exposes an
 * entering message and a final-state flag.
 */
using ALVATRO.GraphicalToolbox.Troubleshooting.Services;
namespace ALVATRO.GraphicalToolbox.Troubleshooting.States
{
    public interface ITroubleshootingState
    {
        bool IsFinalState { get; }

        string StateEnteringMessage { get; }

        OperationResult Handle(ITroubleshootingContext context);
    }
}
