using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.NodeWorkerAdaptorDIAdem.EventObjects
{
    /// <summary>
    /// Read access to named arguments from VBScript.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("77B594E5-CE3B-44BB-AD0B-2652F7598C0D")]
    public interface IVbsArgumentCollection
    {
        int Count { get; }

        bool Exists(string name);

        string Item(string name);
    }
}
