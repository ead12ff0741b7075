/*
 * Tests the simulation SDK against a package built for each test. The constructor creates a
 * package with a description, a tag, a V&V script and the DAT export plugin, packs it into
 * package.dpp, writes a small raw data file, creates a processed-data folder, and opens the packed
 * file with a DIAdemCommand as the command object. Tests hook handlers into that DIAdemCommand to
 * see what each step's event receives and to make steps fail. Each call to CallProcessingEvent
 * returns a ReturnCode and a Message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DIAdem;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using Xunit;

namespace DataPreProcessor.Tests
{
    public class SimulationTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// Hook only appends to a handler list, so handlers added within one test pile up and all
        /// run, in the order they were added, whenever the event is raised.
        /// </summary>
        private readonly DIAdemCommand _diadem = new DIAdemCommand();
        private readonly string _dpp;
        private readonly string _rawDataFile;
        private readonly string _processedDataPath;
        private readonly IPreProcessorSimulationPackage _simulation;

        public SimulationTests()
        {
            Configuration configuration = new Configuration();
            IPreProcessorConfigurationPackage package = configuration.CreatePackage(_folder, "Package");
            package.Description = "Description";
            package.Tags.Add("Site", "Lab");
            package.ProcessingChain.VandVScriptFileName = "vnv.vbs";
            package.ProcessingChain.ExportDataPluginName = "DAT";
            // The script file sits in the package folder, so packing puts it into the .dpp that
            // the simulation opens.
            File.WriteAllText(Path.Combine(package.PackagePath, "vnv.vbs"), "' script");
            package.Save();
            _dpp = Path.Combine(_folder, "package.dpp");
            configuration.PackFolderToPackageFile(package.PackagePath, _dpp, false);

            _rawDataFile = Path.Combine(_folder, "raw.tdms");
            File.WriteAllText(_rawDataFile, "raw data");
            // The trailing separator matters: the export-path checks compare root plus relative
            // export path against this exact string.
            _processedDataPath = Directory.CreateDirectory(Path.Combine(_folder, "processed")).FullName + Path.DirectorySeparatorChar;

            // The setters below run after the package is open; their checks reject a raw data file
            // or folder that does not exist.
            _simulation = new PreProcessorSimulationSdk().OpenPackage(_diadem, _dpp);
            _simulation.RawDataFileNamePath = _rawDataFile;
            _simulation.RawDataPluginName = "TDMS";
            _simulation.ProcessedDataPath = _processedDataPath;
        }

        public void Dispose()
        {
            // In EveryCallThrowsAfterClose this is a second Close on an already closed simulation.
            _simulation.Close();
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void OpenPackageRefusesFolderMissingFileAndNonZip()
        {
            string notZip = Path.Combine(_folder, "notzip.dpp");
            File.WriteAllText(notZip, "no zip");
            PreProcessorSimulationSdk sdk = new PreProcessorSimulationSdk();

            // A folder, a missing file and a file that is not a zip are each rejected with a
            // ProcessingException.
            Assert.Throws<ProcessingException>(() => sdk.OpenPackage(_diadem, _folder));
            Assert.Throws<ProcessingException>(() => sdk.OpenPackage(_diadem, Path.Combine(_folder, "missing.dpp")));
            Assert.Throws<ProcessingException>(() => sdk.OpenPackage(_diadem, notZip));
        }

        [Fact]
        public void ReadsThePackagesSettings()
        {
            // The name is the folder name given to CreatePackage, because the package was never
            // renamed.
            Assert.Equal(("Package", "Description", "DAT"), (_simulation.Name, _simulation.Description, _simulation.ExportDataPluginName));
            Assert.Equal((1, "Lab"), (_simulation.Tags.Count, _simulation.Tags.Item("Site")));
        }

        [Fact]
        public void RawDataFileAndProcessedDataPathMustExist()
        {
            Assert.Throws<FileNotFoundException>(() => _simulation.RawDataFileNamePath = Path.Combine(_folder, "missing.tdms"));
            Assert.Throws<DirectoryNotFoundException>(() => _simulation.ProcessedDataPath = Path.Combine(_folder, "missing"));
        }

        [Fact]
        public void EventNamesAndScriptFilePath()
        {
            var steps = new[] { PreProcessingStepType.LoadAndMap, PreProcessingStepType.Statistics, PreProcessingStepType.VAndV, PreProcessingStepType.Export };
            // The four steps must map to four different event names.
            Assert.Equal(4, new HashSet<string>(Array.ConvertAll(steps, _simulation.GetEventName)).Count);

            // The V&V script path points to the copy of vnv.vbs from the opened package, whose
            // content is what was written before packing.
            string script = _simulation.GetScriptFilePath(PreProcessingStepType.VAndV);
            Assert.Equal("vnv.vbs", Path.GetFileName(script));
            Assert.Equal("' script", File.ReadAllText(script));
            // The Export step names no script, so its path is the empty string.
            Assert.Equal("", _simulation.GetScriptFilePath(PreProcessingStepType.Export));
        }

        [Fact]
        public void EventContextObjectCarriesTheProcessingArguments()
        {
            VbsContextInternal context = _simulation.GetEventContextObject(PreProcessingStepType.Export, _folder);

            IVbsArgumentCollection arguments = context.JobArguments;
            Assert.Equal((_rawDataFile, "TDMS"), (arguments.Item("RawDataFile"), arguments.Item("RawDataPlugin")));
            // Root and relative export path joined give the processed-data path, e.g.
            // ".../processed/" here.
            Assert.Equal(_processedDataPath, arguments.Item("ExportRootPath") + arguments.Item("ExportRelativePath"));
            // The export file name is the raw data file name without its extension: raw.tdms gives
            // "raw".
            Assert.Equal("raw", arguments.Item("ExportFileName"));

            // With the trailing separator trimmed, the joined export path is expected to get it
            // back, so export paths stay the same either way.
            _simulation.ProcessedDataPath = _processedDataPath.TrimEnd(Path.DirectorySeparatorChar);
            arguments = _simulation.GetEventContextObject(PreProcessingStepType.Export, _folder).JobArguments;
            Assert.Equal(_processedDataPath, arguments.Item("ExportRootPath") + arguments.Item("ExportRelativePath"));
        }

        [Fact]
        public void LoadAndMapThenExport()
        {
            dynamic received = null;
            // The handler keeps the context the LoadAndMap event receives, so the test can read
            // the job arguments handed to the script.
            _diadem.Hook(_simulation.GetEventName(PreProcessingStepType.LoadAndMap), context => received = context);

            // An export before any LoadAndMap is expected to fail with -1; at that point the
            // DIAdemCommand holds no loaded data.
            IPreProcessorSimulationResult result = _simulation.CallProcessingEvent(PreProcessingStepType.Export);
            Assert.Equal(-1, result.ReturnCode);

            result = _simulation.CallProcessingEvent(PreProcessingStepType.LoadAndMap);
            Assert.Equal(0, result.ReturnCode);
            // The context arrives as dynamic, so the result of Item is cast to compare it as a
            // string.
            Assert.Equal(_rawDataFile, (string)received.JobArguments.Item("RawDataFile"));

            result = _simulation.CallProcessingEvent(PreProcessingStepType.Export);
            Assert.Equal(0, result.ReturnCode);
            // After a successful export the Message holds the path of the file written under the
            // processed-data folder.
            Assert.StartsWith(_processedDataPath, result.Message);
            // DIAdemCommand saves the loaded bytes unchanged, so the exported file holds the raw
            // file's text.
            Assert.Equal("raw data", File.ReadAllText(result.Message));
        }

        [Fact]
        public void VAndVFailures()
        {
            string vAndV = _simulation.GetEventName(PreProcessingStepType.VAndV);
            // Adding VNVMESSAGE to the batch arguments marks the V&V check as failed; its text is
            // expected back as the result message.
            _diadem.Hook(vAndV, context => context.BatchArguments.Add("VNVMESSAGE", "Channel missing"));
            IPreProcessorSimulationResult result = _simulation.CallProcessingEvent(PreProcessingStepType.VAndV);
            Assert.Equal((-1, "Channel missing"), (result.ReturnCode, result.Message));

            // This handler is added after the first, so both run on the next call: the first adds
            // VNVMESSAGE again, the second throws, and the result is expected to report the
            // exception text.
            _diadem.Hook(vAndV, context => throw new InvalidOperationException("Script error"));
            result = _simulation.CallProcessingEvent(PreProcessingStepType.VAndV);
            Assert.Equal((-1, "Script error"), (result.ReturnCode, result.Message));
        }

        [Fact]
        public void EveryCallThrowsAfterClose()
        {
            // After Close every member is expected to throw; ThrowsAny accepts any exception type.
            _simulation.Close();

            Assert.ThrowsAny<Exception>(() => _simulation.Name);
            Assert.ThrowsAny<Exception>(() => _simulation.Tags);
            Assert.ThrowsAny<Exception>(() => _simulation.GetEventName(PreProcessingStepType.LoadAndMap));
            Assert.ThrowsAny<Exception>(() => _simulation.GetScriptFilePath(PreProcessingStepType.VAndV));
            Assert.ThrowsAny<Exception>(() => _simulation.GetEventContextObject(PreProcessingStepType.VAndV, _folder));
            Assert.ThrowsAny<Exception>(() => _simulation.CallProcessingEvent(PreProcessingStepType.LoadAndMap));
        }
    }
}
