/*
 * Adapts a PreProcessorConfig to the COM-visible processing-chain contract: every property
 * forwards its get and set to the matching setting on the config passed to the constructor, with
 * no validation or conversion. The package's ProcessingChain getter builds a new wrapper over its
 * config on every call, and the package's Save persists that config.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PreProcessorConfigurationPackageProcessingChain : IPreProcessorConfigurationPackageProcessingChain
    {
        /// <summary>
        /// Nothing checks for null, so a null config fails on the first property access.
        /// </summary>
        private readonly PreProcessorConfig _configData;

        public PreProcessorConfigurationPackageProcessingChain(PreProcessorConfig configData)
        {
            _configData = configData;
        }

        public bool UnitConversionEnable
        {
            get { return _configData.UnitConversionEnable; }
            set { _configData.UnitConversionEnable = value; }
        }

        public string UnitConversionConfigFileName
        {
            get { return _configData.UnitConversionConfigFileName; }
            set { _configData.UnitConversionConfigFileName = value; }
        }

        public bool ValueMappingEnable
        {
            get { return _configData.ValueMappingEnable; }
            set { _configData.ValueMappingEnable = value; }
        }

        public string ValueMappingConfigFileName
        {
            get { return _configData.ValueMappingConfigFileName; }
            set { _configData.ValueMappingConfigFileName = value; }
        }

        public bool NameMappingEnable
        {
            get { return _configData.NameMappingEnable; }
            set { _configData.NameMappingEnable = value; }
        }

        public string NameMappingConfigFileName
        {
            get { return _configData.NameMappingConfigFileName; }
            set { _configData.NameMappingConfigFileName = value; }
        }

        public IPreProcessorConfigurationPackageProcessingChainStatistics Statistics
        {
            get
            {
                // A new statistics wrapper over the same config on each get, so a Statistics
                // object replaced by ImportFromFile is seen on the next access.
                return new PreProcessorConfigurationPackageProcessingChainStatistics(_configData);
            }
        }

        public bool VandVEnable
        {
            get { return _configData.VandVEnable; }
            set { _configData.VandVEnable = value; }
        }

        public string VandVScriptFileName
        {
            get { return _configData.VandVScriptFileName; }
            set { _configData.VandVScriptFileName = value; }
        }

        public string ExportDataPluginName
        {
            // Exposed as ExportDataPluginName but stored in the config's ExportPluginName.
            get { return _configData.ExportPluginName; }
            set { _configData.ExportPluginName = value; }
        }

        public bool ExportCompressedHeader
        {
            get { return _configData.ExportCompressedHeader; }
            set { _configData.ExportCompressedHeader = value; }
        }

        /// <summary>
        /// Uses the enum type shared with the configuration objects, so values pass straight
        /// through.
        /// </summary>
        public ExportBinaryStrategy ExportBinaryStrategy
        {
            get { return _configData.ExportBinaryStrategy; }
            set { _configData.ExportBinaryStrategy = value; }
        }
    }
}
