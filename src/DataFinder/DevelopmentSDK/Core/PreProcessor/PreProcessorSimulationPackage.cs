/*
 * Loads a .dpp package file into a temporary folder and lets a script run or inspect single
 * pre-processing steps as simulated jobs. Each step call converts the step to a job type, builds a
 * job reference from the package configuration, attaches dynamic arguments built from the raw data
 * file, the raw-data plugin and the output folder, and hands the job to a simulation job
 * initialized from that step's folder inside the package. The package, its temp folder and the
 * shared simulation job live as long as the object and are released by Close, after which the
 * guarded calls throw. Set the raw data file and the output folder before running steps, because
 * the arguments are built from them.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects;
using NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.Simulation;
using NationalInstruments.TDM.Processing.Utils.Utils;
using NationalInstruments.TDM.Processing.Utils.Exceptions;

namespace NationalInstruments.TDM.DataFinder.DevelopmentSDK.PreProcessor
{
  /// <summary>
  /// access-class for configuration checkin, scripting, etc.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("04774ABD-3715-429E-8150-C25333060D28")]
  [ComVisible(true)]
  public class PreProcessorSimulationPackage : SimulationHost, IPreProcessorSimulationPackage, IDisposable
  {

    /// <summary>
    /// Package loaded from the .dpp file; its Config supplies the name, description, tags, export
    /// plugin and job references.
    /// </summary>
    PreProcessorPackage configPackage;
    /// <summary>
    /// Temp folder the processing chain is initialized into; job package paths and the Processing
    /// folder are resolved under it, and it is disposed with this object.
    /// </summary>
    AutoTempFolder autoTempPackageFolder;

    private string _rawDataFileNamePath;
    private string _processedDataPath;

    /// <summary>
    /// Shared by CallProcessingEvent and GetScriptFilePath, which both re-initialize it for the
    /// requested step, so its state reflects the last step called.
    /// </summary>
    private SimulationJob jobSimulator;
    
    /// <summary>
    /// Set once Dispose has released the resources; ThrowIfObjectNotValid checks it.
    /// </summary>
    private bool _disposed;

    public string Name
    {
      get { return configPackage.Config.Name; }
    }

    public string Description
    {
      get { return configPackage.Config.Description; }
    }

    public string RawDataPluginName { get; set; }

    public string RawDataFileNamePath
    {
      get
      {
        return this._rawDataFileNamePath;
      }
      set
      {
        // File.Exists is false for null, empty or missing paths, so these throw and the previous
        // value is kept.
        if (File.Exists(value))
        {
          this._rawDataFileNamePath = value;
        }
        else
        {
          throw new FileNotFoundException();
        }
      }
    }

    public string ProcessedDataPath
    {
      get
      {
        return _processedDataPath;
      }
      set
      {
        // The output folder must already exist; null, empty or missing paths throw and the
        // previous value is kept.
        if (Directory.Exists(value))
        {
          _processedDataPath = value;
        }
        else
        {
          throw new DirectoryNotFoundException();
        }
      }
    }

    public IVbsArgumentCollection Tags
    {
      get
      {
        // Fails with the message Object already closed once Close has run.
        ThrowIfObjectNotValid();

        // A new wrapper over the config's tags is built on each get.
        return new VbsArgumentCollection(this.configPackage.Config.Tags);
      }
    }

    public string ProcessedDataFileName { get; set; }
    public string ExportDataPluginName { get { return configPackage.Config.ExportPluginName; } }
    public PreProcessorSimulationPackage(object diademToCmd, string packageFileNameAndPath)
      : base(diademToCmd)
    {
      // Accepts only an existing file whose name ends in .dpp, compared case-insensitively, so
      // X.DPP passes; an existing folder gets its own error, and anything else, such as a missing
      // file or a .zip, gets the generic one.
      if (File.Exists(packageFileNameAndPath) &&
        packageFileNameAndPath.EndsWith(".dpp", StringComparison.OrdinalIgnoreCase))
      {
        //assuming a package has been provided
        this.configPackage = new PreProcessorPackage(packageFileNameAndPath);
        this.autoTempPackageFolder = new AutoTempFolder();
        // The temp folder is created first because the chain is initialized inside it.
        this.configPackage.InitializePreProcessingChain(this.autoTempPackageFolder.Path);
      }
      else if (Directory.Exists(packageFileNameAndPath))
      {
        throw new ProcessingException("DFDevelopmentSDK", "A configuration folder is not an valid for this function.", string.Format("Configurtion folder {0} not valid for this function.", packageFileNameAndPath));
      }
      else
      {
        throw new ProcessingException("DFDevelopmentSDK", "Configuration package file does not exist or is invalid.", string.Format("The configurtion package file {0} does not exist or is invalid", packageFileNameAndPath));
      }

      // Created last; both error branches throw before this, so a constructed object always holds
      // the package, the temp folder and the simulator.
      this.jobSimulator = new SimulationJob(this);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      // Runs once: a second Dispose or Close finds _disposed set and does nothing, and the fields
      // are nulled after disposal.
      if (disposing && !_disposed)
      {
        if (this.autoTempPackageFolder != null)
          this.autoTempPackageFolder.Dispose();
        this.autoTempPackageFolder = null;

        this.configPackage.Dispose();
        this.configPackage = null;

        this.jobSimulator.Dispose();
        this.jobSimulator = null;
        _disposed = true;
      }
    }

    /// <summary>
    /// Failures, including exceptions thrown inside the step such as an unknown step value, come
    /// back as a result with code -1 rather than as exceptions; only a call after Close throws.
    /// </summary>
    public IPreProcessorSimulationResult CallProcessingEvent(PreProcessingStepType processingStep)
    {
      ThrowIfObjectNotValid();
      return CallProcessingEventEx(processingStep);
    }

    private IPreProcessorSimulationResult CallProcessingEventEx(PreProcessingStepType processingStep)
    {
      try
      {
        // Per-call scratch folder for the run, removed when the block exits, whether the step
        // returns or throws.
        using (AutoTempFolder autoTempProcessingFolder = new AutoTempFolder())
        {
          JobRef tmpJob = CreateJobRef(processingStep);

          // Fill simulation details
          var diceRoll = new Random();
          // The output name is fixed to ProcessedData here, unlike GetEventContextObject, which
          // uses the raw file's base name; the third argument is a fresh random non-negative int
          // on each call.
          ProcessingArguments procArgs = PreProcessorConfig.CreateProcessingArguments(
          this._rawDataFileNamePath,
          this.RawDataPluginName,
          diceRoll.Next(),
          this._processedDataPath,
          "",
          "ProcessedData",
          0);

          // Export location arguments are patched before they are added to the job, so the job
          // sees the split root and relative path.
          PatchProcessingArguments(processingStep, _processedDataPath, procArgs);
          PreProcessorConfig.AddDynamicArgumentsToJob(tmpJob, procArgs);

          // Resolves this step's folder inside the extracted package; the batch below starts with
          // an empty argument collection that the run fills with status values.
          string jobPackagePath = this.configPackage.GetJobPath(this.autoTempPackageFolder.Path, tmpJob.Type);

          BatchRef tmpBatchRef = new BatchRef(Guid.NewGuid());
          tmpBatchRef.Arguments = new ArgumentCollection();
          this.jobSimulator.InitForJob("PreprocessorSimulation", jobPackagePath, tmpBatchRef, tmpJob);

          // Run processing.
          bool LoadProcessing = false;
          bool ExportProcessing = false;
          // Only load/map asks for loading and only export asks for exporting; statistics and V&V
          // run with both flags false.
          switch (tmpJob.Type)
          {
            case JobType.ProcessingMapAndReadBin:
              LoadProcessing = true;
              break;
            case JobType.ProcessingExport:
              ExportProcessing = true;
              break;
          }

          jobSimulator.RunProcessingEvent(autoTempProcessingFolder.Path, LoadProcessing, ExportProcessing);

          // Check processing status
          if (tmpBatchRef.Arguments.ContainsKey("ProcessingStatus"))
          {
            string strStatus = tmpBatchRef.Arguments.GetItem("ProcessingStatus").Value;
            // The status must equal SUCCESS exactly (ordinal, case-sensitive); any other text
            // counts as failure.
            bool blProcessingSucceed = string.CompareOrdinal(strStatus, "SUCCESS") == 0;

            // Trace: export success with ExportedFile returns 0 and the file path; V&V failure
            // with VNVMESSAGE returns -1 and that message; any other failure returns -1 and the
            // status text; everything else, including no status at all or export success without
            // ExportedFile, falls through to 0 with an empty message.
            if ((tmpJob.Type == JobType.ProcessingExport) && blProcessingSucceed)
            {
              if (tmpBatchRef.Arguments.ContainsKey("ExportedFile"))
              {
                string exportFilePath = tmpBatchRef.Arguments.GetItem("ExportedFile").Value;
                return new PreProcessorSimulationResult(0, exportFilePath);
              }
            }
            else if (tmpJob.Type == JobType.ProcessingVAndV && !blProcessingSucceed)
            {
              if (tmpBatchRef.Arguments.ContainsKey("VNVMESSAGE"))
              {
                string error = tmpBatchRef.Arguments.GetItem("VNVMESSAGE").Value;
                return new PreProcessorSimulationResult(-1, error);
              }
            }

            if (!blProcessingSucceed)
              return new PreProcessorSimulationResult(-1, strStatus);
          }
        }
      }
      catch(ProcessingException ex)
      {
        // Processing errors use their customer-friendly message, which is logged with the
        // simulator's correlation ids and returned with -1.
        string msg = ex.GetCustomerFriendlyDisplayMessage();
        LogAdaptorError(jobSimulator.CorrGuid, jobSimulator.EnvGuid, jobSimulator.SubCorrGuid, msg);
        return new PreProcessorSimulationResult(-1, msg);
      }
      catch (Exception ex)
      {
        // Any other exception is logged and returned with its plain message.
        LogAdaptorError(jobSimulator.CorrGuid, jobSimulator.EnvGuid, jobSimulator.SubCorrGuid, ex.Message);
        return new PreProcessorSimulationResult(-1, ex.Message);
      }

      return new PreProcessorSimulationResult(0, "");
    }

    /// <summary>
    /// Splits destinationPath into a root and a relative part for V&amp;V and export steps; other
    /// steps keep the arguments as created. Example on Windows: D:\out\run1\ gives root D:\ and
    /// relative part out\run1\, while D:\ gives root D:\ and an empty relative part.
    /// </summary>
    private void PatchProcessingArguments(PreProcessingStepType processingStep, string destinationPath, ProcessingArguments procArgs)
    {
      // We need to sanitize the argument in case of Export.
      // The export vbs script assumes that a platform root is the first element in the fullpath and the rest is realtive
      // to that root.
      if ((processingStep == PreProcessingStepType.VAndV) ||
        (processingStep == PreProcessingStepType.Export))
      {
        string rootPath = Path.GetPathRoot(destinationPath);
        string relPath = Path.TrimEndingDirectorySeparator(destinationPath);
        relPath = relPath.Substring(rootPath.Length);

        if (!rootPath.EndsWith(Path.DirectorySeparatorChar))
          rootPath = rootPath + Path.DirectorySeparatorChar;

        // An empty relative part stays empty instead of becoming a lone separator.
        if (relPath.Length > 0 && !relPath.EndsWith(Path.DirectorySeparatorChar))
          relPath = relPath + Path.DirectorySeparatorChar;

        // The export file name is the raw data file's base name, e.g. test for C:\raw\test.tdms.
        string fileName = Path.GetFileNameWithoutExtension(_rawDataFileNamePath);

        procArgs.ExportRootPath = rootPath;
        procArgs.ExportRelativePath = relPath;
        procArgs.ExportFileName = fileName;
      }
    }

    public string GetEventName(PreProcessingStepType processingStep)
    {
      ThrowIfObjectNotValid();
      return GetEventNameEx(processingStep);
    }

    /// <summary>
    /// Builds a fresh job reference for the step and reads the event name from it; no processing
    /// arguments are added.
    /// </summary>
    private string GetEventNameEx(PreProcessingStepType processingStep)
    {
      JobRef tmpJob = CreateJobRef(processingStep);

      return NodeWorkerAdaptor.GetEventName(null, tmpJob);
    }

    public string GetScriptFilePath(PreProcessingStepType processingStep)
    {
      ThrowIfObjectNotValid();
      return GetScriptFilePathEx(processingStep);
    }

    /// <summary>
    /// Re-initializes the shared jobSimulator for the step as CallProcessingEvent does, but without
    /// dynamic arguments, and asks it for the script file that step would run.
    /// </summary>
    private string GetScriptFilePathEx(PreProcessingStepType processingStep)
    {
      JobRef tmpJob = CreateJobRef(processingStep);

      BatchRef tmpBatchRef = new BatchRef(Guid.NewGuid());
      tmpBatchRef.Arguments = new ArgumentCollection();
      string jobPackagePath = this.configPackage.GetJobPath(this.autoTempPackageFolder.Path, tmpJob.Type);
      this.jobSimulator.InitForJob("PreprocessorSimulation", jobPackagePath, tmpBatchRef, tmpJob);

      return jobSimulator.GetTargetFile(tmpJob);
    }

    /// <summary>
    /// This method returns a context object that you can access from VBScript.
    /// This object has similar methods like the once that you would get during processing when 
    /// you are additionally using the ExternalFileAdaptor feature. So both features should be exchangeable
    /// </summary>
    public VbsContextInternal GetEventContextObject(PreProcessingStepType processingStep, string tempPath)
    {
      ThrowIfObjectNotValid();
      return GetEventContextObjEx(processingStep, tempPath);
    }

    /// <summary>
    /// Builds the same kind of job as CallProcessingEvent but on a separate SimulationJob, so the
    /// shared jobSimulator is untouched, and returns a script context object created under
    /// tempPath.
    /// </summary>
    private VbsContextInternal GetEventContextObjEx(PreProcessingStepType processingStep, string tempPath)
    {

      JobRef tmpJob = CreateJobRef(processingStep);

      // Fill simulation details
      Random diceRoll = new Random();
      string fileName = "ProcessedData";
      // Falls back to ProcessedData when no raw file is set or the file no longer exists.
      if (this._rawDataFileNamePath != null && File.Exists(this._rawDataFileNamePath))
      {
        fileName = Path.GetFileNameWithoutExtension(this._rawDataFileNamePath);
      }

      ProcessingArguments procArgs = PreProcessorConfig.CreateProcessingArguments(
      this._rawDataFileNamePath,
      this.RawDataPluginName,
      diceRoll.Next(),
      this._processedDataPath,
      "",
      fileName,
      0);

      PatchProcessingArguments(processingStep, _processedDataPath, procArgs);
      PreProcessorConfig.AddDynamicArgumentsToJob(tmpJob, procArgs);

      BatchRef tmpBatchRef = new BatchRef(Guid.NewGuid());
      tmpBatchRef.Arguments = new ArgumentCollection();
      string jobPackagePath = this.configPackage.GetJobPath(this.autoTempPackageFolder.Path, tmpJob.Type);
      SimulationJob tmpSimJob = new SimulationJob(this, "PreprocessorSimulation", jobPackagePath, tmpBatchRef, tmpJob);
      tmpSimJob.Job.Type = tmpJob.Type;

      // The context object gets the command object this host was created with.
      tmpSimJob.SetDiademCmd(GetDIAdemToCMD());

      return tmpSimJob.CreateVbsContextObject(tempPath);
    }

    private static JobType PreProcessingStepType2JobType(PreProcessingStepType preProcessingStepType)
    {
      switch (preProcessingStepType)
      {
        case PreProcessingStepType.LoadAndMap:
          return JobType.ProcessingMapAndReadBin;
        case PreProcessingStepType.Statistics:
          return JobType.ProcessingStat;
        case PreProcessingStepType.VAndV:
          return JobType.ProcessingVAndV;
        case PreProcessingStepType.Export:
          return JobType.ProcessingExport;
        default:
          // Any value outside the four named steps, e.g. a raw 150 sent over COM, throws
          // ArgumentOutOfRangeException.
          throw new ArgumentOutOfRangeException("preProcessingStepType", preProcessingStepType, null);
      }
    }

    /// <summary>
    /// Factory method to create the needed jobRef instance
    /// </summary>
    /// <param name="processingStep">to create the job reference for</param>
    private JobRef CreateJobRef(PreProcessingStepType processingStep)
    {
      JobType jobType = PreProcessingStepType2JobType(processingStep);
      // The job processing folder is the Processing subfolder of the package temp folder, so every
      // step uses the same one.
      return configPackage.Config.CreateJobRef(jobType, Path.Combine(this.autoTempPackageFolder.Path, "Processing"));
    }

    private void ThrowIfObjectNotValid()
    {
      // Throws a plain Exception rather than ObjectDisposedException, so callers see only the
      // message text.
      if (this._disposed)
        throw new Exception("Object already closed");
    }

    /// <summary>
    /// Exposes Dispose through the COM interface; a repeated call does nothing.
    /// </summary>
    public void Close()
    {
      Dispose();
    }
  }
}
