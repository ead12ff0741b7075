namespace NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects
{
    /// <summary>
    /// One processing job: its type and its arguments.
    /// </summary>
    public class JobRef
    {
        public JobRef(JobType type)
        {
            Type = type;
            Arguments = new ArgumentCollection();
        }

        public JobType Type { get; set; }

        public ArgumentCollection Arguments { get; private set; }
    }
}
