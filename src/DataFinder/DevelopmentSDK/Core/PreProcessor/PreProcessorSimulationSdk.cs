/*
 * COM-creatable entry point for simulation: OpenPackage builds a new simulation package on each
 * call, so that constructor's file checks and temp-folder setup run every time and its exceptions
 * reach the caller.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor;


namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("856F2099-1727-43C8-9734-8C9A97B30CC4")]
  [ComVisible(true), ProgId("NationalInstruments.TDMServer_2020.DataPreProcessor.Simulation")]
  public class PreProcessorSimulationSdk : IPreProcessorSimulationSdk
  {
      public IPreProcessorSimulationPackage OpenPackage(object diademToCmd, string packageFileNameAndPath)
      {
          return new PreProcessorSimulationPackage(diademToCmd, packageFileNameAndPath);
      }
  }

}
