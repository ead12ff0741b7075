/*
 * COM dispatch entry point that opens a .dpp package file for simulation, given the command object
 * for the simulation host.
 */
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK
{
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("C4358CCE-B738-49DD-A7B8-E7319760ADCF")]
    public interface IPreProcessorSimulationSdk
    {
        IPreProcessorSimulationPackage OpenPackage(object diademToCmd, string path);
    }
}
