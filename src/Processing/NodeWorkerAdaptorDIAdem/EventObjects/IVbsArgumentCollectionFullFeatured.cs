using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Read and write access to named arguments from VBScript.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("3A14BA58-BCD0-496A-A0B8-0312D374500F")]
    public interface IVbsArgumentCollectionFullFeatured : IVbsArgumentCollection
    {
        /// <summary>
        /// Sets the argument, replacing one of the same name.
        /// </summary>
        void Add(string name, string value);

        void Remove(string name);
    }
}
