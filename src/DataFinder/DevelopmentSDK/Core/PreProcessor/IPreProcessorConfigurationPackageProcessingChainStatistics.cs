/*
 * COM dispatch contract for the statistics step of a package's processing chain: an on/off switch,
 * a name, a feature argument collection, and import or export of these settings through a file.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("31AEC6CF-95D3-4699-AC4C-CA09F5204F91")]
    public interface IPreProcessorConfigurationPackageProcessingChainStatistics
    {
        bool Enable { get; set; }
        IVbsArgumentCollection Features { get; }
        string Name { get; set; }
        bool ImportFromFile(string fileNameAndPath);
        bool ExportToFile(string fileNameAndPath);
    }
}
