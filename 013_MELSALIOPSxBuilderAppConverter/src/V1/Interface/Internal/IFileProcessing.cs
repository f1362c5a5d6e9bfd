/*
 * Declares document commands from creation to closing. New, open, convert, save, generate and
 * check each take an optional file name or scenario that defaults to null, and every command,
 * Close included, returns a V2 operation result.
 */
using System;

using V2App = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public interface IFileProcessing
    {
        #region Methods

        V2App.IOperationResult New(
          string fileName = null
        );

        V2App.IOperationResult Open(
          string fileName = null
        );

        V2App.IOperationResult Convert(
          string fileName = null
        );

        V2App.IOperationResult Save(
          string fileName = null
        );

        V2App.IOperationResult Generate(
          string generationScenario = null
        );

        V2App.IOperationResult Check(
          string checkScenario = null
        );

        V2App.IOperationResult Close();

        #endregion
    }
}
