// Stand-in for WMI's System.Management (Mono's throws NotImplementedException from every member).
// It answers only "SELECT * FROM Win32_Printer": one object per installed printer, and the
// installed printers are the files in the folder that PRINTERS_DIR names (default "printers"
// under the working directory), the folder the TSCLIB_DLL stand-in prints to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private string _query;

        public ManagementObjectSearcher(string queryString)
        {
            _query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            if (_query.IndexOf("FROM Win32_Printer", StringComparison.OrdinalIgnoreCase) < 0)
                throw new NotSupportedException("Only Win32_Printer is answered here: " + _query);

            var printers = new List<ManagementObject>();
            string dir = Environment.GetEnvironmentVariable("PRINTERS_DIR") ?? "printers";
            if (Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir))
                    printers.Add(new ManagementObject(Path.GetFileName(file)));
            }
            return new ManagementObjectCollection(printers);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObject
    {
        private string _deviceID;

        internal ManagementObject(string deviceID)
        {
            _deviceID = deviceID;
        }

        public object this[string propertyName]
        {
            get
            {
                if (propertyName != "DeviceID")
                    throw new NotSupportedException("Only DeviceID is answered here: " + propertyName);
                return _deviceID;
            }
        }
    }
}
