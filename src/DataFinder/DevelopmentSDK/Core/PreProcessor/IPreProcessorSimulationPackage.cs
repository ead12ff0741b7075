using System;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
  /// <summary>
  /// Runs single pre-processing steps of a .dpp package so that event scripts can be tested. Call
  /// Close when done. After that, the step methods and Tags throw.
  /// </summary>
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  [Guid("DB3E081E-6AB8-4D52-B25B-28DFCF04B2AB")]
  public interface IPreProcessorSimulationPackage
  {
    string Name { get; }
    string Description { get; }

    string RawDataPluginName { get; set; }
    /// <summary>
    /// This setter and ProcessedDataPath's setter throw unless the file or folder already exists.
    /// </summary>
    string RawDataFileNamePath { get; set; }

    /// <summary>
    /// Read-only here and taken from the package configuration. Set it through the configuration
    /// SDK instead.
    /// </summary>
    string ExportDataPluginName { get; }
    string ProcessedDataPath { get; set; }

    /// <summary>
    /// Call a simulated processing event
    /// </summary>
    /// <param name="processingStep">Id of the processing step.</param>
    /// <returns>IPreProcessorSimulationResult</returns>
    IPreProcessorSimulationResult CallProcessingEvent(PreProcessingStepType processingStep);

    /// <summary>
    /// Get the simulated event name which can be used to hook a JScript or VBScript event handler to
    /// it using the event conection point of the data qualification plugin
    /// </summary>
    /// <param name="processingStep">Id of the processing step.</param>
    string GetEventName(PreProcessingStepType processingStep);
    /// <summary>
    /// Get the script file path that the script is going to be called at given processing step
    /// </summary>
    /// <param name="processingStep">Id of the processing step.</param>
    string GetScriptFilePath(PreProcessingStepType processingStep);
    /// <summary>
    /// Create a C# object that simulates the context object the scripts will get when being called
    /// given the processing step.
    /// </summary>
    /// <param name="processingStep">Id of the processing step.</param>
    VbsContextInternal GetEventContextObject(PreProcessingStepType processingStep, string tempPath);

    /// <summary>
    /// An arbitrary set of key value pairs that are readable from the calling events.
    /// </summary>
    IVbsArgumentCollection Tags { get; }
    /// <summary>
    /// Frees up all the resources used by the object. This call
    /// is mendatory and should be called once all acquire objects
    /// are no longer needed
    /// </summary>
    void Close();
  }
}
