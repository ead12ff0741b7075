using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
  /// <summary>
  /// A late-bound COM interface. Clients bind to this GUID, so changing it breaks them. Members use
  /// only simple COM types.
  /// </summary>
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [Guid("4825A285-6AF7-4944-A93A-DBC001C06203")]
  public interface IPreProcessorConfiguration
  {
    /// <summary>
    /// path is the parent folder and name the package folder beneath it.
    /// </summary>
    IPreProcessorConfigurationPackage CreatePackage(string path, string name);

    /// <summary>
    /// path is the package folder itself.
    /// </summary>
    IPreProcessorConfigurationPackage OpenPackage(string path);

    /// <summary>
    /// Packs a folder into a .dpp file.
    /// </summary>
    /// <param name="sourcePath">The path of the folder containing the pre-processor package</param>
    /// <param name="targetFileNameAndPath">The path for the .dpp file</param>
    /// <param name="overwrite">Overwrite an existing file?</param>
    /// <returns>Method will return 0 on success not zero otherwise.</returns>
    int PackFolderToPackageFile(string sourcePath, string targetFileNameAndPath, bool overwrite);

    /// <summary>
    /// Unpack a .dpp file to the specified folder.
    /// </summary>
    /// <param name="sourceFileNameAndPath">The .dpp file to unpack</param>
    /// <param name="targetPath">The folder to unpack the .dpp file into</param>
    /// <returns>Method will return 0 on success not zero otherwise.</returns>
    int ExtractPackageFileToFolder(string sourceFileNameAndPath, string targetPath);
  }
}
