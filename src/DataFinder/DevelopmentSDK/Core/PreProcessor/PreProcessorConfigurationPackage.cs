using System;
using System.IO;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor;
using NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.Utils;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
    /// <summary>
    /// This is the SDK interface representing a pre-processor configuration package
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PreProcessorConfigurationPackage : IPreProcessorConfigurationPackage
    {
        /// <summary>
        /// Shared with every ProcessingChain wrapper handed out, so their edits are kept by Save.
        /// </summary>
        private readonly PreProcessorConfig _configData;

        private readonly string _packagePath = string.Empty;

        /// <summary>
        /// Creates a pre-processor config and initializes the contained config object with the given path and name.
        /// If there are errors while the contained data is generated, an error skd event is created.
        /// </summary>
        /// <param name="path">This is the path where the package folder must be</param>
        /// <param name="name">The name of the package.</param>
        public PreProcessorConfigurationPackage(string path, string name)
        {
            // A null path throws here. A trailing separator is ensured before NewFromScratch gets
            // the path, e.g. C:\Pkgs becomes C:\Pkgs\.
            if (!path.EndsWith(Path.DirectorySeparatorChar))
                path = path + Path.DirectorySeparatorChar;

            _configData = PreProcessorConfig.NewFromScratch(path, name);
            // For example, C:\Pkgs\ and Demo give C:\Pkgs\Demo, and the next step makes it
            // C:\Pkgs\Demo\. If name is rooted, Path.Combine returns name alone.
            _packagePath = Path.Combine(path, name);

            if (!_packagePath.EndsWith(Path.DirectorySeparatorChar))
                _packagePath = _packagePath + Path.DirectorySeparatorChar;
        }

       /// <summary>
        /// Creates a pre-processor config object from the given package and initializes the contained config object.
        /// If there are errors while the contained data is generated, an error skd event is created.
        /// </summary>
        /// <param name="path">The package path</param>
       public PreProcessorConfigurationPackage(string path)
        {
            if (!path.EndsWith(Path.DirectorySeparatorChar))
                path = path + Path.DirectorySeparatorChar;

            // The package folder, after the separator check, is both the load source and the save
            // target.
            _configData = PreProcessorConfig.NewFromJson(path);
            _packagePath = path;
        }

        public string ID
        {
            get
            {
                return _configData.Id.ToString();
            }
        }

        public string Name
        {
            get
            {
                return _configData.Name;
            }
            set
            {
                _configData.SetName(value);
            }
        }

        public string Author
        {
            get
            {
                return _configData.Author;
            }
            set
            {
                _configData.Author = value;
            }
        }

        public string Description
        {
            get
            {
                return _configData.Description;
            }
            set
            {
                _configData.Description = value;
            }
        }

        public IPreProcessorConfigurationPackageProcessingChain ProcessingChain
        {
            get
            {
                // A new wrapper is made on each read. It keeps no state of its own, so every read
                // sees the same settings.
                return new PreProcessorConfigurationPackageProcessingChain(_configData);
            }
        }
        /// <summary>
        /// This method saves the contained config object into the package path. 
        /// If there are errors while the contained data is generated, an error skd event is created.
        /// </summary>
        public void Save()
        {
            // Writes to _packagePath. For a new package that is path plus name, not the path given
            // to the constructor.
            ConfigBase.SaveToFile(_configData, _packagePath);
        }

        public string PackagePath
        {
            get
            {
                return _packagePath;
            }
        }

        public IVbsArgumentCollectionFullFeatured Tags
        {
            get
            {
                return new VbsArgumentCollectionFullFeatured(_configData.Tags);
            }
        }
    }
}
