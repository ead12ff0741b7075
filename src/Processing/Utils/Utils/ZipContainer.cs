using System.IO;
using System.IO.Compression;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// Packs folders into zip containers (e.g. .dpp files) and expands them.
    /// </summary>
    public static class ZipContainer
    {
        /// <returns>0 on success, not 0 otherwise</returns>
        public static int CreatePackage(string sourceFolder, string targetFile, bool overwrite)
        {
            if (!Directory.Exists(sourceFolder))
                return -1;

            if (File.Exists(targetFile))
            {
                if (!overwrite)
                    return -2;
                File.Delete(targetFile);
            }

            ZipFile.CreateFromDirectory(sourceFolder, targetFile);
            return 0;
        }

        /// <returns>0 on success, not 0 otherwise</returns>
        public static int ExpandPackage(string sourceFile, string targetFolder)
        {
            if (!File.Exists(sourceFile))
                return -1;

            try
            {
                ZipFile.ExtractToDirectory(sourceFile, targetFolder, true);
            }
            catch (InvalidDataException)
            {
                return -2;
            }
            return 0;
        }
    }
}
