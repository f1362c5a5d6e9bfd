/*
 * Wraps a page setup controller as a command: executing it, whatever the parameter, runs the
 * controller's parameterless Execute, and a null controller is rejected when the command is built.
 */
namespace ALVATRO.Framework.Printing.Presentation.Commands
{
   using System;
   using ALVATRO.ToolPattern;
   using ALVATRO.ToolPattern.Presentation.Commands;

   public sealed class PageSetupCommand : CommandModelBase<Object>
   {
      private readonly IPageSetupController controller;

      public PageSetupCommand(IPageSetupController controller)
      {
         Requires.NotNull(controller, nameof(controller));
         this.controller = controller;
      }

      protected override void OnExecuted(Object parameter)
      {
         controller.Execute();
      }    
   }
}
