/*
 * COM dispatch contract for one pre-processor configuration package: its identity and descriptive
 * text, a tag collection, the processing-chain settings, the folder path, and Save, which writes
 * the configuration back.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [Guid("13AC6BB5-7693-4EF3-8A82-F8CE259113D2")]
  public interface IPreProcessorConfigurationPackage
  {
    string ID { get; }
    string Name { get; set; }

    string Author { get; set; }

    string Description { get; set; }

    Processing.NodeWorkerAdaptorDIAdem.EventObjects.IVbsArgumentCollectionFullFeatured Tags { get; }

    IPreProcessorConfigurationPackageProcessingChain ProcessingChain { get; }

    void Save();

    string PackagePath { get; }

  }
}
