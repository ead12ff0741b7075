using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem
{
    /// <summary>
    /// Adapts the jobs of a processing node to DIAdem events.
    /// </summary>
    public static class NodeWorkerAdaptor
    {
        /// <summary>
        /// The name of the DIAdem event that is raised for the job's processing step.
        /// </summary>
        /// <param name="eventNamePrefix">The prefix of the event name, null for the default "On"</param>
        /// <param name="job">The job</param>
        public static string GetEventName(string eventNamePrefix, JobRef job)
        {
            return (eventNamePrefix ?? "On") + job.Type;
        }
    }
}
