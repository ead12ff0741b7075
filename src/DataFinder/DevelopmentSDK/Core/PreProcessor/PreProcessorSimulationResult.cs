/*
 * Immutable holder for a step outcome returned over COM; CallProcessingEvent fills it with 0 and
 * an export path or empty text on success, or with -1 and a status or error message on failure.
 */
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PreProcessorSimulationResult : IPreProcessorSimulationResult
    {
        private readonly int _returnCode;
        private readonly string _message;
        

        public PreProcessorSimulationResult(int code, string message)
        {
            _returnCode = code;
            _message = message;
        }

        public int ReturnCode
        {
            get { return _returnCode; }
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
