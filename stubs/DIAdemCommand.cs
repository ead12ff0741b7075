// Stand-in for DIAdem, the host program that runs the scripts and event handlers of a pre-processor
// package. It is not DIAdem: it plays the command object a DIAdem script hands to
// PreProcessorSimulationSdk.OpenPackage, with only the calls the simulation makes. The loaded data is
// the raw data file's bytes, kept as they are; the plugins are not used.
using System;
using System.Collections.Generic;
using System.IO;

namespace DIAdem
{
    public class DIAdemCommand
    {
        private readonly Dictionary<string, List<Action<dynamic>>> _handlers = new Dictionary<string, List<Action<dynamic>>>();
        private byte[] _loadedData;

        /// <summary>
        /// Hooks a handler to an event, as the calling script does through the event connection point.
        /// </summary>
        public void Hook(string eventName, Action<dynamic> handler)
        {
            if (!_handlers.ContainsKey(eventName))
                _handlers[eventName] = new List<Action<dynamic>>();
            _handlers[eventName].Add(handler);
        }

        public void RaiseEvent(string eventName, object context)
        {
            List<Action<dynamic>> handlers;
            if (_handlers.TryGetValue(eventName, out handlers))
            {
                foreach (Action<dynamic> handler in handlers)
                    handler(context);
            }
        }

        /// <returns>false when the file is missing</returns>
        public bool DataFileLoad(string fileNameAndPath, string plugin)
        {
            if (!File.Exists(fileNameAndPath))
                return false;
            _loadedData = File.ReadAllBytes(fileNameAndPath);
            return true;
        }

        /// <returns>false when no data is loaded</returns>
        public bool DataFileSave(string fileNameAndPath, string plugin)
        {
            if (_loadedData == null)
                return false;
            File.WriteAllBytes(fileNameAndPath, _loadedData);
            return true;
        }
    }
}
