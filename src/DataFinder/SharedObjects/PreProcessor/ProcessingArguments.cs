namespace NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor
{
    /// <summary>
    /// The arguments of one processing run of a raw data file, added to each job of the run.
    /// </summary>
    public class ProcessingArguments
    {
        public string RawDataFile { get; set; }
        public string RawDataPlugin { get; set; }
        public int FileId { get; set; }
        public string ProcessedDataPath { get; set; }
        public string ProcessedDataSubPath { get; set; }
        public string ProcessedFileName { get; set; }
        public int RetryCount { get; set; }
        public string ExportRootPath { get; set; }
        public string ExportRelativePath { get; set; }
        public string ExportFileName { get; set; }
    }
}
