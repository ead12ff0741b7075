// Does what a DIAdem script does with the SDK: makes a pre-processor package, packs and extracts it,
// then simulates its processing steps on a raw data file with the DIAdem stand-in of stubs/.
using System;
using System.IO;
using DIAdem;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK;

// Every file the example makes lives below this new, uniquely named temp folder, so the one
// recursive delete in finally removes them all.
string folder = Directory.CreateTempSubdirectory("dpp-example").FullName;
try
{
    Configuration configuration = new Configuration();
    IPreProcessorConfigurationPackage package = configuration.CreatePackage(folder, "Example");
    package.Author = "Example";
    package.Description = "Checks that the raw data file is not empty";
    package.Tags.Add("Site", "Test bench 1");
    package.ProcessingChain.VandVEnable = true;
    package.ProcessingChain.VandVScriptFileName = "CheckData.vbs";
    package.ProcessingChain.ExportDataPluginName = "DAT";
    // The script is written into the package folder under the name set as VandVScriptFileName,
    // before Save and before the folder is packed.
    File.WriteAllText(Path.Combine(package.PackagePath, "CheckData.vbs"), "' the V&V script DIAdem calls");
    package.Save();

    string dpp = Path.Combine(folder, "Example.dpp");
    Console.WriteLine("PackFolderToPackageFile: " + configuration.PackFolderToPackageFile(package.PackagePath, dpp, true));
    Console.WriteLine("ExtractPackageFileToFolder: " + configuration.ExtractPackageFileToFolder(dpp, Path.Combine(folder, "Extracted")));

    string rawDataFile = Path.Combine(folder, "Measurement.tdms");
    File.WriteAllText(rawDataFile, "raw data");
    // The trailing separator lets a sub path be appended by plain string concatenation.
    string processedDataPath = Directory.CreateDirectory(Path.Combine(folder, "Processed")).FullName + Path.DirectorySeparatorChar;

    DIAdemCommand diadem = new DIAdemCommand();
    // The simulation opens the packed .dpp file, not the package folder, and gets the DIAdem
    // command object that the handler below is hooked on.
    IPreProcessorSimulationPackage simulation = new PreProcessorSimulationSdk().OpenPackage(diadem, dpp);
    simulation.RawDataFileNamePath = rawDataFile;
    simulation.RawDataPluginName = "TDMS";
    simulation.ProcessedDataPath = processedDataPath;
    Console.WriteLine("Package {0}: {1}, tag Site = {2}", simulation.Name, simulation.Description, simulation.Tags.Item("Site"));

    // the V&V handler, as the script would hook it to the V&V event
    diadem.Hook(simulation.GetEventName(PreProcessingStepType.VAndV), context =>
    {
        // FileInfo.Length throws when the file is missing; here the file holds eight characters of
        // text, so the check passes and no message is added.
        if (new FileInfo(context.JobArguments.Item("RawDataFile")).Length == 0)
            context.BatchArguments.Add("VNVMESSAGE", "The raw data file is empty");
    });

    // Enum.GetValues yields every step type in ascending value order, so each step is called once
    // and its result is printed.
    foreach (PreProcessingStepType step in Enum.GetValues<PreProcessingStepType>())
    {
        var result = simulation.CallProcessingEvent(step);
        Console.WriteLine("{0} ({1}, script '{2}'): {3} {4}", step, simulation.GetEventName(step),
            Path.GetFileName(simulation.GetScriptFilePath(step)), result.ReturnCode, result.Message);
    }
    simulation.Close();
}
finally
{
    // Runs on success and on an exception alike, deleting the package folder, the .dpp file, the
    // extracted copy and the processed folder.
    Directory.Delete(folder, true);
}
