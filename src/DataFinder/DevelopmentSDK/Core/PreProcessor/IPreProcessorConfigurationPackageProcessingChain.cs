using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
    /// <summary>
    /// Each step has an enable flag and a file name. Both pass straight through to the package's
    /// configuration and reach disk through the package's Save.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("CE44C5E1-3C79-44A8-8B64-466B4ADBD01A")]
    public interface IPreProcessorConfigurationPackageProcessingChain
    {
        bool UnitConversionEnable { get; set; }

        string UnitConversionConfigFileName { get; set; }

        bool ValueMappingEnable { get; set; }

        string ValueMappingConfigFileName { get; set; }

        bool NameMappingEnable { get; set; }

        string NameMappingConfigFileName { get; set; }

        /// <summary>
        /// Each read returns a view on the same configuration, not a copy.
        /// </summary>
        IPreProcessorConfigurationPackageProcessingChainStatistics Statistics { get; }
        
        bool VandVEnable { get; set; }

        string VandVScriptFileName { get; set; }

        /// <summary>
        /// Accesses the name of the export plugin
        /// </summary>
        string ExportDataPluginName { get; set; }

        /// <summary>
        /// Accesses the compression attribute for the DAT header file
        /// </summary>
        bool ExportCompressedHeader { get; set; }

        /// <summary>
        /// Accesses the preferred strategy for accessing external data
        /// </summary>
        DataFinder.SharedObjects.PreProcessor.ExportBinaryStrategy ExportBinaryStrategy { get; set; }
    }
}
