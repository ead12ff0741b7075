using System;
using System.IO;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    /// <summary>
    /// A new empty folder under the system temp path that is deleted on Dispose.
    /// </summary>
    public class AutoTempFolder : IDisposable
    {
        public AutoTempFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
        }
    }
}
