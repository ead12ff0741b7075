using System;
using System.Diagnostics;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Simulation
{
    /// <summary>
    /// Hosts simulated processing jobs in a DIAdem that the caller hands in as its command object.
    /// </summary>
    public class SimulationHost
    {
        private readonly object _diademToCmd;

        public SimulationHost(object diademToCmd)
        {
            _diademToCmd = diademToCmd;
        }

        public object GetDIAdemToCMD()
        {
            return _diademToCmd;
        }

        public void LogAdaptorError(Guid corrGuid, Guid envGuid, Guid subCorrGuid, string message)
        {
            Trace.TraceError("Correlation {0}, environment {1}, sub-correlation {2}: {3}", corrGuid, envGuid, subCorrGuid, message);
        }
    }
}
