/*
 * COM-visible long enum naming the four pre-processing steps; the simulator maps each one to a job
 * type.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
  [Guid("A6A7BB71-787F-45A7-B47D-4FA549B46B2B")]
  [ComVisible(true)]
  public enum PreProcessingStepType : long
  {
    LoadAndMap = 100,
    Statistics = 200,
    VAndV = 300,
    Export = 400
  }
}
