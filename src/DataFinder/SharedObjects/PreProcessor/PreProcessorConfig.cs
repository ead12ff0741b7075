/*
 * Holds the settings of a pre-processor package and turns them into processing jobs. A config is
 * either made with NewFromScratch, which creates the package folder and a fresh id, or read back
 * with NewFromJson from the JSON file named after the class inside a package folder. CreateJobRef
 * builds the job of one step, copying only that step's settings as strings next to ProcessingPath.
 * AddDynamicArgumentsToJob adds the per-run values of a ProcessingArguments object, as built by
 * CreateProcessingArguments, to a job.
 */
using System;
using System.IO;
using System.Text.Json.Serialization;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;

namespace NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor
{
    /// <summary>
    /// The configuration of a pre-processor package: its description and the settings of its processing chain.
    /// </summary>
    public class PreProcessorConfig : ConfigBase
    {
        public PreProcessorConfig()
        {
            // The deserializer uses this constructor, so keys missing from the JSON leave these
            // empty instances in place instead of null.
            Tags = new ArgumentCollection();
            Statistics = new StatisticsConfig();
        }

        public Guid Id { get; set; }

        /// <summary>
        /// The setter is private, so JsonInclude is what lets the deserializer restore Name; code
        /// sets it only through SetName.
        /// </summary>
        [JsonInclude]
        public string Name { get; private set; }

        public string Author { get; set; }

        public string Description { get; set; }

        public ArgumentCollection Tags { get; set; }

        public bool UnitConversionEnable { get; set; }

        public string UnitConversionConfigFileName { get; set; }

        public bool ValueMappingEnable { get; set; }

        public string ValueMappingConfigFileName { get; set; }

        public bool NameMappingEnable { get; set; }

        public string NameMappingConfigFileName { get; set; }

        public StatisticsConfig Statistics { get; set; }

        public bool VandVEnable { get; set; }

        public string VandVScriptFileName { get; set; }

        public string ExportPluginName { get; set; }

        public bool ExportCompressedHeader { get; set; }

        public ExportBinaryStrategy ExportBinaryStrategy { get; set; }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Creates a new config with a new id and creates its package folder, so that files can be put there before it is saved.
        /// </summary>
        /// <param name="path">The folder the package folder is created in</param>
        /// <param name="name">The name of the package and of its folder</param>
        public static PreProcessorConfig NewFromScratch(string path, string name)
        {
            // A folder of that name that already exists is kept as it is; the config itself is not
            // written here and has to be saved separately.
            Directory.CreateDirectory(Path.Combine(path, name));

            PreProcessorConfig config = new PreProcessorConfig { Id = Guid.NewGuid() };
            config.SetName(name);
            return config;
        }

        public static PreProcessorConfig NewFromJson(string packageFolder)
        {
            // For a package folder C:\p this reads C:\p\PreProcessorConfig.json, because the file
            // name is built from the type name.
            return NewFromJsonExplicitLocation<PreProcessorConfig>(GetConfigFile(typeof(PreProcessorConfig), packageFolder));
        }

        /// <summary>
        /// Creates a job of the given type that carries the settings of its processing step and the processing path.
        /// </summary>
        public JobRef CreateJobRef(JobType type, string processingPath)
        {
            JobRef job = new JobRef(type);
            ArgumentCollection arguments = job.Arguments;
            // The indexer adds or replaces, so a key written later in the switch, such as a
            // statistics feature, would overwrite an earlier one, ProcessingPath included.
            arguments["ProcessingPath"] = processingPath;

            switch (type)
            {
                case JobType.ProcessingMapAndReadBin:
                    // Booleans are stored as "True" or "False", and a null file name is stored as
                    // a null value.
                    arguments[nameof(UnitConversionEnable)] = UnitConversionEnable.ToString();
                    arguments[nameof(UnitConversionConfigFileName)] = UnitConversionConfigFileName;
                    arguments[nameof(ValueMappingEnable)] = ValueMappingEnable.ToString();
                    arguments[nameof(ValueMappingConfigFileName)] = ValueMappingConfigFileName;
                    arguments[nameof(NameMappingEnable)] = NameMappingEnable.ToString();
                    arguments[nameof(NameMappingConfigFileName)] = NameMappingConfigFileName;
                    break;
                case JobType.ProcessingStat:
                    arguments["StatisticsEnable"] = Statistics.Enable.ToString();
                    arguments["StatisticsName"] = Statistics.Name;
                    // Features are copied after StatisticsEnable and StatisticsName, so a feature
                    // with either key replaces that value.
                    foreach (var feature in Statistics.Arguments)
                        arguments[feature.Key] = feature.Value;
                    break;
                case JobType.ProcessingVAndV:
                    arguments[nameof(VandVEnable)] = VandVEnable.ToString();
                    // The script name goes under ScriptFileName, the key
                    // SimulationJob.GetTargetFile looks up to find the script.
                    arguments["ScriptFileName"] = VandVScriptFileName;
                    break;
                case JobType.ProcessingExport:
                    arguments[nameof(ExportPluginName)] = ExportPluginName;
                    arguments[nameof(ExportCompressedHeader)] = ExportCompressedHeader.ToString();
                    // The enum value is stored as its member name.
                    arguments[nameof(ExportBinaryStrategy)] = ExportBinaryStrategy.ToString();
                    break;
            }
            // Each of the four JobType values has a case; any other value yields a job whose only
            // argument is ProcessingPath.
            return job;
        }

        /// <summary>
        /// The three Export properties are not set here and stay null.
        /// </summary>
        public static ProcessingArguments CreateProcessingArguments(string rawDataFile, string rawDataPlugin, int fileId,
            string processedDataPath, string processedDataSubPath, string processedFileName, int retryCount)
        {
            return new ProcessingArguments
            {
                RawDataFile = rawDataFile,
                RawDataPlugin = rawDataPlugin,
                FileId = fileId,
                ProcessedDataPath = processedDataPath,
                ProcessedDataSubPath = processedDataSubPath,
                ProcessedFileName = processedFileName,
                RetryCount = retryCount
            };
        }

        /// <summary>
        /// Copies the processing arguments into the job's arguments, each under its property name.
        /// </summary>
        public static void AddDynamicArgumentsToJob(JobRef job, ProcessingArguments args)
        {
            // Reflection takes every public property, the Export ones included; Convert.ToString
            // gives "7" for a FileId of 7 and "" for a null value, so unset properties are added
            // as empty strings.
            foreach (var property in typeof(ProcessingArguments).GetProperties())
                job.Arguments[property.Name] = Convert.ToString(property.GetValue(args));
        }
    }
}
