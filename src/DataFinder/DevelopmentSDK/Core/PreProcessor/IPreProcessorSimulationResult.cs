/*
 * Outcome of one simulated step as seen over COM: a code (the simulator returns 0 or -1) and a
 * message.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("09F45965-58B5-4D52-87BE-94579829F12E")]
    public interface IPreProcessorSimulationResult
    {
        int ReturnCode { get; }
        string Message { get; }
    }
}
