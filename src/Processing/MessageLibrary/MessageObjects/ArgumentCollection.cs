using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.MessageLibrary.MessageObjects
{
    /// <summary>
    /// Named string arguments of a job or a batch.
    /// </summary>
    public class ArgumentCollection : Dictionary<string, string>
    {
        public KeyValuePair<string, string> GetItem(string name)
        {
            return new KeyValuePair<string, string>(name, this[name]);
        }
    }
}
