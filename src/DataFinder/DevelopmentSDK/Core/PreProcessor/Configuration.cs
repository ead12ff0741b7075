using System;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.Utils.Utils;
using System.IO;
using NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
    /// <summary>
    /// This is the sdk interface that provides ways to create and modify preporc configurations.
    /// This interface is for acsell use and therefor nothing else then very simple COM types are allowed.
    /// </summary>
    [Guid("D290381E-EA26-4E16-B9D7-43865BDED409")]
    [ComVisible(true), ProgId("NationalInstruments.TDMServer_2020.DataPreProcessor.Configuration")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Configuration : IPreProcessorConfiguration
    {
        /// <summary>
        /// Builds a new configuration for a package folder named name inside path. PackagePath of
        /// the result is path combined with name, not path itself.
        /// </summary>
        public IPreProcessorConfigurationPackage CreatePackage(string path, string name)
        {
            return new PreProcessorConfigurationPackage(path, name);
        }

        /// <summary>
        /// Here path is the package folder itself, not its parent as in CreatePackage.
        /// </summary>
        public IPreProcessorConfigurationPackage OpenPackage(string path)
        {
            return new PreProcessorConfigurationPackage(path);
        }

        /// <summary>
        /// Packs a folder into a .dpp file.
        /// </summary>
        /// <param name="sourcePath">The path of the folder containing the pre-processor package</param>
        /// <param name="targetFileNameAndPath"> The path for the .dpp file</param>
        /// <param name="overwrite">Overwrite an existing file?</param>
        /// <returns>Method will return 0 on success not zero otherwise.</returns>
        public int PackFolderToPackageFile(string sourcePath, string targetFileNameAndPath, bool overwrite)
        {
            // before we zip, check the folder for md5 and create on if necessary
            // delete existing md5
            string md5File = Path.Combine(sourcePath, "package.md5");

            // The old hash file is removed before hashing. This hashes the folder in the same
            // state ExtractPackageFileToFolder hashes it, which is after that file has been
            // deleted.
            if (File.Exists(md5File))
            {
                File.Delete(md5File);
            }

            // calculate new md5
            string md5 =
                Md5Util.GetMd5HashOfFolder(sourcePath, "<package-hash-salt>");
            // The hash file is written into the source folder so the zip carries it, and it stays
            // in the source folder after packing. Both methods pass the same salt, so changing it
            // on one side alone makes every package fail with -3.
            File.WriteAllText(md5File, md5);

            // after we created the md5 file, we can zip the folder.
            return ZipContainer.CreatePackage(sourcePath, targetFileNameAndPath, overwrite);
        }

        /// <summary>
        /// Unpack a .dpp file to the specified folder.
        /// </summary>
        /// <param name="sourceFileNameAndPath">The .dpp file to unpack</param>
        /// <param name="targetPath">The folder to unpack the .dpp file into</param>
        /// <returns>Method will return 0 on success not zero otherwise.</returns>
        public int ExtractPackageFileToFolder(string sourceFileNameAndPath, string targetPath)
        {
            // unzip package to targetPath
            if (ZipContainer.ExpandPackage(sourceFileNameAndPath, targetPath) != 0)
                return -1;

            // compare md5 hashes
            // load stored hash
            string md5File = Path.Combine(targetPath, "package.md5");
            // Return codes are -1 when unzipping fails, -2 when there is no hash file and -3 when
            // the hashes differ. On -2 and -3 the extracted files remain in targetPath.
            if (!File.Exists(md5File))
                return -2;

            // read the hash and delete it, because we dont want it in the folder 
            // and it also should not be part of the hash calculations
            string md5Old = File.ReadAllText(md5File);
            // Deleted before rehashing, to match PackFolderToPackageFile, which hashes the folder
            // before the file exists.
            File.Delete(md5File);

            // calculate the hash of the folder contents (e.g. all executable and data)
            string md5New =
                Md5Util.GetMd5HashOfFolder(targetPath, "<package-hash-salt>");

            // compare the hashes, if everything is ok, the package is valid
            if (!Md5Util.CompareMd5Hashes(md5Old, md5New))
                return -3;

            // everything is fine
            return 0;
        }
    }
}
