using System;

namespace NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects
{
    /// <summary>
    /// The batch a job runs in. Its arguments carry the results of the job.
    /// </summary>
    public class BatchRef
    {
        public BatchRef(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; private set; }

        public ArgumentCollection Arguments { get; set; }
    }
}
