namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;

/// <summary>
/// Functions to handle file for converter or driver
/// </summary>
public interface IFileProcessing
{
    /// <summary>
    /// Creates a new file (project.xml)
    /// </summary>
    /// <param name="fileInfo">The filename - allow to select a myproject filename</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult New(IFileEventArgs fileInfo = null);

    /// <summary>
    /// Open a file inside application
    /// </summary>
    /// <param name="fileInfo">The filename to open</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult Load(IFileEventArgs fileInfo = null);


    /// <summary>
    /// Convert Pl7 file into proj7
    /// </summary>
    /// <param name="fileInfo">The filename to open</param>
    /// <returns>   A result, true succes, false otherwise</returns>
    IOperationResult Convert(IFileEventArgs fileInfo = null);

     /// <summary>
     /// Modify opened/Create a file
     /// </summary>
     /// <param name="fileInfo">The filename to create or modified - allow to select path to save</param>
     /// <returns> A result, true succes, false otherwise</returns>
     IOperationResult Save(IFileEventArgs fileInfo = null);

     /// <summary>
     /// Calls the builder to generate inside the specified scenario
     /// </summary>
     /// <param name="generationScenario"> The generation scenario</param>
     /// <returns> A result, true succes, false otherwise</returns>
     IOperationResult Generate(IEventArgs generationScenario = null); //Multi threaded process

     /// <summary>
     /// Calls the builder to check generation inside the specified scenario
     /// </summary>
     /// <param name="checkScenario"> The check scenario</param>
     /// <returns> A result, true succes, false otherwise</returns>
     IOperationResult Check(IEventArgs checkScenario = null); //Multi threaded process

     /// <summary>
     /// Closes the current project
     /// </summary>
     /// <returns> A result, true succes, false otherwise</returns>
     IOperationResult Close();
}

/// <summary>
/// Variant of IFileProcessing that takes plain strings instead of event-args objects, and names the
/// open operation Open rather than Load.
/// </summary>
public interface IFileProcessingOld
{
    /// <summary>
    /// Creates a new file
    /// </summary>
    /// <param name="fileName">The filename - allow to select a myproject filename</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult New(string fileName = null);

    /// <summary>
    /// Open a file inside application
    /// </summary>
    /// <param name="fileName">The filename to open</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult Open(string fileName = null);

    /// <summary>
    /// Convert Pl7 file into proj7
    /// </summary>
    /// <param name="fileName">The filename to open</param>
    /// <returns>   A result, true succes, false otherwise</returns>
    IOperationResult Convert(string fileName = null);

    /// <summary>
    /// Modify opened/Create a file
    /// </summary>
    /// <param name="fileName">The filename to create or modified - allow to select path to save</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult Save(string fileName = null);

    /// <summary>
    /// Call the builder to generate
    /// </summary>
    /// <param name="generationScenario"> The generation scenario</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult Generate(string generationScenario = null); //Multi threaded process

    /// <summary>
    /// Call the builder to check generation
    /// </summary>
    /// <param name="checkScenario"> The check scenario</param>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult Check(string checkScenario = null); //Multi threaded process

    /// <summary>
    /// Closes the current project
    /// </summary>
    /// <returns> A result, true succes, false otherwise</returns>
    IOperationResult Close();
}
}
