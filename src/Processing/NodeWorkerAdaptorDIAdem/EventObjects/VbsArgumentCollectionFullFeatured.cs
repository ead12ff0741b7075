/*
 * Adds writing to the read-only wrapper; both work on the collection handed to the base
 * constructor, so its owner sees changes at once.
 */
using System.Runtime.InteropServices;
using NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Gives VBScript read and write access to a live argument collection.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class VbsArgumentCollectionFullFeatured : VbsArgumentCollection, IVbsArgumentCollectionFullFeatured
    {
        public VbsArgumentCollectionFullFeatured(ArgumentCollection arguments)
            : base(arguments)
        {
        }

        public void Add(string name, string value)
        {
            // Indexer assignment adds or replaces, so adding an existing name does not throw.
            _arguments[name] = value;
        }

        public void Remove(string name)
        {
            // Removing a name that is not present does nothing.
            _arguments.Remove(name);
        }
    }
}
