using System;
using System.IO;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Simulation
{
    /// <summary>
    /// Runs one processing job the way a processing node would, with DIAdem doing the data work.
    /// </summary>
    public class SimulationJob : IDisposable
    {
        private readonly SimulationHost _host;
        private object _diademToCmd;
        private string _jobPackagePath;
        private BatchRef _batch;

        public SimulationJob(SimulationHost host)
        {
            _host = host;
            EnvGuid = Guid.NewGuid();
        }

        public SimulationJob(SimulationHost host, string name, string jobPackagePath, BatchRef batch, JobRef job)
            : this(host)
        {
            InitForJob(name, jobPackagePath, batch, job);
        }

        public JobRef Job { get; private set; }

        public Guid CorrGuid { get; private set; }

        public Guid EnvGuid { get; private set; }

        public Guid SubCorrGuid { get; private set; }

        public void InitForJob(string name, string jobPackagePath, BatchRef batch, JobRef job)
        {
            _jobPackagePath = jobPackagePath;
            _batch = batch;
            Job = job;
            CorrGuid = batch.Id;
            SubCorrGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Sets the DIAdem command object of this job; without one the host's is used.
        /// </summary>
        public void SetDiademCmd(object diademToCmd)
        {
            _diademToCmd = diademToCmd;
        }

        public VbsContextInternal CreateVbsContextObject(string tempPath)
        {
            return new VbsContextInternal(Job.Arguments, _batch.Arguments, tempPath, GetDiademCmd());
        }

        /// <summary>
        /// The full path of the script the job's step calls, "" when the step's settings name no script.
        /// </summary>
        public string GetTargetFile(JobRef job)
        {
            string scriptFileName;
            if (!job.Arguments.TryGetValue("ScriptFileName", out scriptFileName) || string.IsNullOrEmpty(scriptFileName))
                return "";

            return Path.Combine(_jobPackagePath, scriptFileName);
        }

        /// <summary>
        /// Lets DIAdem load the raw data file (when load), raise the step's event and save the data (when export).
        /// The batch gets the ProcessingStatus and, after an export, the ExportedFile.
        /// </summary>
        public void RunProcessingEvent(string tempPath, bool load, bool export)
        {
            dynamic diademToCmd = GetDiademCmd();
            ArgumentCollection arguments = Job.Arguments;

            bool succeeded = !load || (bool)diademToCmd.DataFileLoad(arguments["RawDataFile"], arguments["RawDataPlugin"]);
            if (succeeded)
            {
                diademToCmd.RaiseEvent(NodeWorkerAdaptor.GetEventName(null, Job), CreateVbsContextObject(tempPath));
                succeeded = !_batch.Arguments.ContainsKey("VNVMESSAGE");
            }

            if (succeeded && export)
            {
                string exportFile = Path.Combine(arguments["ExportRootPath"] + arguments["ExportRelativePath"], arguments["ExportFileName"] + ".dat");
                succeeded = (bool)diademToCmd.DataFileSave(exportFile, arguments["ExportPluginName"]);
                if (succeeded)
                    _batch.Arguments["ExportedFile"] = exportFile;
            }

            _batch.Arguments["ProcessingStatus"] = succeeded ? "SUCCESS" : "FAILED";
        }

        public void Dispose()
        {
            _diademToCmd = null;
            _batch = null;
            Job = null;
        }

        private object GetDiademCmd()
        {
            return _diademToCmd ?? _host.GetDIAdemToCMD();
        }
    }
}
