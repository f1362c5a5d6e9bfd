/*
 * Maps a control unit to its files. Name, directory and temporary directory are settable, while
 * the paths of each generated or edited file are get-only, so callers read them but never assign
 * them.
 */
using System.IO;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IControlUnitFileInfo
  {
    string Name { get; set; }
    string Directory { get; set; }
    string TemporaryDirectory { get; set; }
    string AutoConfigurationFile { get; }
    string RawGeneratedFile { get; }
    string AccessoryEditionFile { get; }
    string UnityEditionFile { get; }
    string TmpUnityEditionFile { get; }

    IControlUnit ControlUnit { get; set; }
  }
}
