using System;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils.Exceptions;
using NationalInstruments.TDM.Processing.Utils.Utils;

namespace NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor
{
    /// <summary>
    /// A pre-processor package file (.dpp) prepared for processing.
    /// </summary>
    public class PreProcessorPackage : IDisposable
    {
        private readonly string _packageFileNameAndPath;

        public PreProcessorPackage(string packageFileNameAndPath)
        {
            _packageFileNameAndPath = packageFileNameAndPath;
        }

        public PreProcessorConfig Config { get; private set; }

        /// <summary>
        /// Expands the package into the temp folder and loads its config from there.
        /// </summary>
        public void InitializePreProcessingChain(string tempFolder)
        {
            if (ZipContainer.ExpandPackage(_packageFileNameAndPath, tempFolder) != 0)
            {
                throw new ProcessingException("PreProcessorPackage", "The configuration package file could not be expanded.",
                    string.Format("The configuration package file {0} could not be expanded to {1}.", _packageFileNameAndPath, tempFolder));
            }

            Config = PreProcessorConfig.NewFromJson(tempFolder);
        }

        /// <summary>
        /// The folder that holds the files of a processing step: all steps keep their files in the package's root folder.
        /// </summary>
        public string GetJobPath(string tempFolder, JobType type)
        {
            return tempFolder;
        }

        public void Dispose()
        {
            Config = null;
        }
    }
}
