/*
 * Wraps an argument collection for reads from VBScript by keeping its reference, so reads see
 * later changes made to the collection.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Gives VBScript read access to a live argument collection.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class VbsArgumentCollection : IVbsArgumentCollection
    {
        protected readonly ArgumentCollection _arguments;

        public VbsArgumentCollection(ArgumentCollection arguments)
        {
            _arguments = arguments;
        }

        public int Count
        {
            get { return _arguments.Count; }
        }

        public bool Exists(string name)
        {
            return _arguments.ContainsKey(name);
        }

        public string Item(string name)
        {
            // A name that is not present makes the dictionary indexer in GetItem throw
            // KeyNotFoundException; Exists tells beforehand whether it is there.
            return _arguments.GetItem(name).Value;
        }
    }
}
