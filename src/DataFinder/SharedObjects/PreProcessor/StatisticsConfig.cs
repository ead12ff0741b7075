using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;
using NationalInstruments.TDM.Processing.Utils;

namespace NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor
{
    /// <summary>
    /// The settings of the statistics step; its arguments are the statistics features.
    /// </summary>
    public class StatisticsConfig : ConfigBase
    {
        public StatisticsConfig()
        {
            Arguments = new ArgumentCollection();
        }

        public string Name { get; set; }

        public bool Enable { get; set; }

        public ArgumentCollection Arguments { get; set; }
    }
}
