/*
 * Gives startup sequences a common frame. Run switches a shared state and throws if the switch
 * fails, which refuses a second run. It then opens the context's report and hands off to the
 * subclass's Process. The subclass calls Finish when it is done, which reports completion and
 * switches the state back to 0.
 */
using System.Windows.Threading;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Threading;
using ALVATRO.Workbench.Resources;

namespace ALVATRO.Workbench.Hosting
{
   public abstract class BootstrapperBase : DispatcherObject, IBootstrapper
   {
      private readonly IBootstrapperContext context;
      protected IBootstrapperContext Context
      {
         get { return this.context; }
      }

      private readonly Locked state = new Locked();

      protected BootstrapperBase(IBootstrapperContext context)
      {
         Requires.NotNull(context, "context");

         this.context = context;
      }

      public void Run()
      {
         // When the switch does not succeed, a run is treated as already in progress and an
         // exception is thrown.
         if (!this.state.Switch(1, 0))
         {
            throw ExceptionBuilder.InvalidOperation(Messages.BootstrapperRun);
         }

         this.context.ReportStarting(WindowResources.Initializing);

         Process();
      }

      protected void Finish()
      {
         this.context.ReportFinished(Messages.Done);

         this.state.Switch(0);
      }

      protected abstract void Process();
   }
}
