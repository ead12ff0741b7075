using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// The context object the event handler of a processing step gets.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class VbsContextInternal
    {
        public VbsContextInternal(ArgumentCollection jobArguments, ArgumentCollection batchArguments, string tempPath, object diademToCmd)
        {
            JobArguments = new VbsArgumentCollection(jobArguments);
            BatchArguments = new VbsArgumentCollectionFullFeatured(batchArguments);
            TempPath = tempPath;
            DIAdemToCMD = diademToCmd;
        }

        /// <summary>
        /// The arguments of the job, e.g. the raw data file and the settings of the processing step.
        /// </summary>
        public IVbsArgumentCollection JobArguments { get; private set; }

        /// <summary>
        /// The arguments of the batch; a handler adds its results here, e.g. VNVMESSAGE when a V&amp;V check fails.
        /// </summary>
        public IVbsArgumentCollectionFullFeatured BatchArguments { get; private set; }

        public string TempPath { get; private set; }

        public object DIAdemToCMD { get; private set; }
    }
}
