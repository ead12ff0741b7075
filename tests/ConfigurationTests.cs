/*
 * Tests the pre-processor package configuration API: creating, editing, saving and reopening a
 * package, moving statistics settings between packages through an exported JSON file, packing a
 * package folder into a .dpp file and extracting it, and the return codes for broken package
 * files. Each test works only inside its own temporary folder, which Dispose removes with
 * everything the test wrote there.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text.Json.Nodes;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK;
using NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor;
using Xunit;

namespace DataPreProcessor.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own unique
        /// folder and packages of the same name never collide between tests.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
        private readonly Configuration _configuration = new Configuration();

        public void Dispose()
        {
            // The delete is recursive because the tests leave package folders, .dpp files and
            // extracted folders below this folder.
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void CreateEditSaveAndOpenPackage()
        {
            // The second argument names the package folder, which the reopened package reports as
            // the folder path plus a trailing separator.
            IPreProcessorConfigurationPackage package = _configuration.CreatePackage(_folder, "Package");
            package.Name = "Renamed";
            package.Author = "Author";
            package.Description = "Description";
            package.Tags.Add("Kept", "1");
            package.Tags.Add("Replaced", "old");
            package.Tags.Add("Replaced", "new");
            package.Tags.Add("Removed", "1");
            package.Tags.Remove("Removed");
            // Every step setting gets a non-empty or true value, so the round trip shows that each
            // one is stored rather than left at a default.
            IPreProcessorConfigurationPackageProcessingChain chain = package.ProcessingChain;
            chain.UnitConversionEnable = true;
            chain.UnitConversionConfigFileName = "units.xml";
            chain.ValueMappingEnable = true;
            chain.ValueMappingConfigFileName = "values.xml";
            chain.NameMappingEnable = true;
            chain.NameMappingConfigFileName = "names.xml";
            chain.Statistics.Enable = true;
            chain.Statistics.Name = "Stats";
            chain.VandVEnable = true;
            chain.VandVScriptFileName = "vnv.vbs";
            chain.ExportDataPluginName = "DAT";
            chain.ExportCompressedHeader = true;
            // The strategy set here is ReferenceRawDataFile, so the round trip checks that an enum
            // value is stored and read back.
            chain.ExportBinaryStrategy = ExportBinaryStrategy.ReferenceRawDataFile;
            package.Save();

            // Opening from PackagePath reads the saved files from disk, so these checks test what
            // Save wrote, not the objects still held in memory.
            IPreProcessorConfigurationPackage opened = _configuration.OpenPackage(package.PackagePath);
            Assert.Equal(Path.Combine(_folder, "Package") + Path.DirectorySeparatorChar, opened.PackagePath);
            // The package ID stays the same across save and open.
            Assert.Equal(package.ID, opened.ID);
            Assert.Equal(("Renamed", "Author", "Description"), (opened.Name, opened.Author, opened.Description));
            Assert.Equal(2, opened.Tags.Count);
            Assert.Equal(("1", "new", false), (opened.Tags.Item("Kept"), opened.Tags.Item("Replaced"), opened.Tags.Exists("Removed")));
            chain = opened.ProcessingChain;
            Assert.Equal((true, "units.xml", true, "values.xml", true, "names.xml"),
                (chain.UnitConversionEnable, chain.UnitConversionConfigFileName, chain.ValueMappingEnable, chain.ValueMappingConfigFileName,
                 chain.NameMappingEnable, chain.NameMappingConfigFileName));
            Assert.Equal((true, "Stats", true, "vnv.vbs"), (chain.Statistics.Enable, chain.Statistics.Name, chain.VandVEnable, chain.VandVScriptFileName));
            Assert.Equal(("DAT", true, ExportBinaryStrategy.ReferenceRawDataFile),
                (chain.ExportDataPluginName, chain.ExportCompressedHeader, chain.ExportBinaryStrategy));
        }

        [Fact]
        public void StatisticsExportAndImportBringSettingsOver()
        {
            IPreProcessorConfigurationPackageProcessingChainStatistics statistics = _configuration.CreatePackage(_folder, "A").ProcessingChain.Statistics;
            statistics.Name = "Stats";
            statistics.Enable = true;
            string file = Path.Combine(_folder, "statistics.json");
            // ExportToFile returns true on success; the file then holds the statistics settings as
            // JSON.
            Assert.True(statistics.ExportToFile(file));
            // a statistics feature, as the user writes it into the file
            JsonNode json = JsonNode.Parse(File.ReadAllText(file));
            // The exported JSON keeps the statistics features in its Arguments object; after
            // import they are expected to show up as Features.
            json["Arguments"]["Minimum"] = "True";
            File.WriteAllText(file, json.ToJsonString());

            IPreProcessorConfigurationPackage other = _configuration.CreatePackage(_folder, "B");
            // Importing into a different package and then saving and reopening it shows that the
            // imported settings are stored with that package.
            Assert.True(other.ProcessingChain.Statistics.ImportFromFile(file));
            other.Save();

            statistics = _configuration.OpenPackage(other.PackagePath).ProcessingChain.Statistics;
            Assert.Equal(("Stats", true), (statistics.Name, statistics.Enable));
            // Only the one feature added by hand is present, with its value kept as the string
            // "True".
            Assert.Equal((1, "True"), (statistics.Features.Count, statistics.Features.Item("Minimum")));
        }

        [Fact]
        public void PackAndExtractPackage()
        {
            IPreProcessorConfigurationPackage package = _configuration.CreatePackage(_folder, "Package");
            // A file written straight into the package folder is packed along with the
            // configuration.
            File.WriteAllText(Path.Combine(package.PackagePath, "vnv.vbs"), "' script");
            package.Save();
            string dpp = Path.Combine(_folder, "x.dpp");

            Assert.Equal(0, _configuration.PackFolderToPackageFile(package.PackagePath, dpp, false));
            Assert.True(File.Exists(dpp));
            // Packing again to the same target with overwrite false must fail, because the first
            // call created the file.
            Assert.NotEqual(0, _configuration.PackFolderToPackageFile(package.PackagePath, dpp, false));

            string target = Path.Combine(_folder, "Extracted");
            Assert.Equal(0, _configuration.ExtractPackageFileToFolder(dpp, target));
            Assert.Equal("' script", File.ReadAllText(Path.Combine(target, "vnv.vbs")));
            // The packed file carries a package.md5 entry, as the broken-package test shows, but
            // extraction is expected not to leave it in the target folder.
            Assert.False(File.Exists(Path.Combine(target, "package.md5")));
            // The extracted folder opens as the same package, with the same ID.
            Assert.Equal(package.ID, _configuration.OpenPackage(target).ID);
        }

        [Fact]
        public void ExtractRefusesBrokenPackages()
        {
            IPreProcessorConfigurationPackage package = _configuration.CreatePackage(_folder, "Package");
            package.Save();
            string changed = Path.Combine(_folder, "changed.dpp");
            string noMd5 = Path.Combine(_folder, "nomd5.dpp");
            // One packed file is copied, so each copy can be broken in a different way.
            _configuration.PackFolderToPackageFile(package.PackagePath, changed, false);
            File.Copy(changed, noMd5);
            using (ZipArchive zip = ZipFile.Open(changed, ZipArchiveMode.Update))
            {
                // Replacing the config entry with an empty one changes the content while keeping
                // the md5 entry, which is expected to give -3.
                zip.GetEntry("PreProcessorConfig.json").Delete();
                zip.CreateEntry("PreProcessorConfig.json");
            }
            using (ZipArchive zip = ZipFile.Open(noMd5, ZipArchiveMode.Update))
                zip.GetEntry("package.md5").Delete();
            string notZip = Path.Combine(_folder, "notzip.dpp");
            File.WriteAllText(notZip, "no zip");

            // Each call gets its own target folder, so one failed extraction cannot affect the
            // next.
            Assert.Equal(-3, _configuration.ExtractPackageFileToFolder(changed, Path.Combine(_folder, "1")));
            Assert.Equal(-2, _configuration.ExtractPackageFileToFolder(noMd5, Path.Combine(_folder, "2")));
            // A file that is not a zip and a file that does not exist both give -1.
            Assert.Equal(-1, _configuration.ExtractPackageFileToFolder(notZip, Path.Combine(_folder, "3")));
            Assert.Equal(-1, _configuration.ExtractPackageFileToFolder(Path.Combine(_folder, "missing.dpp"), Path.Combine(_folder, "4")));
        }
    }
}
