namespace NationalInstruments.TDM.DataFinder.SharedObjects.PreProcessor
{
    /// <summary>
    /// The ways the DAT export reaches the binary data of its channels.
    /// </summary>
    public enum ExportBinaryStrategy
    {
        /// <summary>The binary data is written to new files beside the DAT header file.</summary>
        WriteBinaryFiles,
        /// <summary>The DAT header file references the binary data in the raw data file.</summary>
        ReferenceRawDataFile
    }
}
