/*
 * Names the four processing steps; event names append the member name.
 */
namespace NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects
{
    public enum JobType
    {
        ProcessingMapAndReadBin,
        ProcessingStat,
        ProcessingVAndV,
        ProcessingExport
    }
}
