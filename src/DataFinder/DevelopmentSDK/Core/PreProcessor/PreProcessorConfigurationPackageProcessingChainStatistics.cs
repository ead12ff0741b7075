/*
 * Adapts the Statistics section of a PreProcessorConfig to the COM-visible statistics contract.
 * Enable and Name forward to the current Statistics object, Features wraps its arguments, and
 * ImportFromFile and ExportToFile load or save the whole section through an explicit file path.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor;
using NationalInstruments.TDM.Processing.Utils;


namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PreProcessorConfigurationPackageProcessingChainStatistics: IPreProcessorConfigurationPackageProcessingChainStatistics
    {
        private PreProcessorConfig _configData;

        public PreProcessorConfigurationPackageProcessingChainStatistics(PreProcessorConfig configData)
        {
            _configData = configData;
        }


        public IVbsArgumentCollection Features
        {
            // Rebuilt from the current Statistics on each get, so read it again after
            // ImportFromFile.
            get { return new VbsArgumentCollection(_configData.Statistics.Arguments); }
        }

        public string Name
        {
            get { return _configData.Statistics.Name; }
            set { _configData.Statistics.Name = value; }
        }

        /// <summary>
        /// This function imports the statistics from a file
        /// </summary>
        public bool ImportFromFile(string fileNameAndPath)
        {
          // performance isn't critical with these actions
            _configData.Statistics = StatisticsConfig.NewFromJsonExplicitLocation<StatisticsConfig>(fileNameAndPath);
            // Always true once the load returns; the whole Statistics object, including Enable,
            // Name and Features, is replaced by the file's contents.
            return true;
        }

        public bool ExportToFile(string fileNameAndPath)
        {
          // performance isn't critical with these actions
          ConfigBase.SaveToFileExplicitLocation(_configData.Statistics, fileNameAndPath);
            // Always true once the save returns.
            return true;
        }

        public bool Enable
        {
            get { return _configData.Statistics.Enable; }
            set { _configData.Statistics.Enable = value; }
        }
    }
}
