// STAND-IN for RegistryMonitor, the public helper that waits in advapi32 RegNotifyChangeKeyValue (missing under Mono).
// It re-reads the watched key on a timer and raises RegChanged when its values differ.
// Mono's registry keeps one in-memory copy of a key per process, shared by all its open handles, read from disk only
// when the first handle opens it. So the key is kept open here and, when another process has rewritten its file and
// this process has nothing unsaved in it, re-read from disk (Mono's KeyHandler.Load), which also shows the outside
// change to the other handles.
using System;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;

namespace nHancer
{
    public class RegistryMonitor
    {
        private static readonly Type keyHandler = typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler");

        private RegistryHive hive;
        private string subKey;
        private RegistryKey key;
        private Timer timer;
        private string lastValues;
        private DateTime lastWritten;

        public event EventHandler RegChanged;

        public RegistryMonitor(RegistryHive hive, string subKey)
        {
            this.hive = hive;
            this.subKey = subKey;
        }

        public void Start()
        {
            lastValues = ReadValues();
            timer = new Timer(Poll, null, 250, 250);
        }

        public void Stop()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
        }

        private void Poll(object state)
        {
            string values = ReadValues();
            if (values == lastValues)
                return;
            lastValues = values;
            if (RegChanged != null)
                RegChanged(this, EventArgs.Empty);
        }

        private object Handler()
        {
            return key == null ? null : keyHandler.GetMethod("Lookup").Invoke(null, new object[] { key, false });
        }

        private static object Field(string name, object handler)
        {
            return keyHandler.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(handler);
        }

        private string ReadValues()
        {
            object handler = Handler();
            if (handler == null)
            {
                key = RegistryKey.OpenBaseKey(hive, RegistryView.Default).OpenSubKey(subKey);
                handler = Handler();
                if (handler == null)
                    return null;
            }
            lock (keyHandler)
            {
                DateTime written = System.IO.File.GetLastWriteTimeUtc((string)Field("file", handler));
                if (written != lastWritten && !(bool)Field("dirty", handler))
                {
                    lastWritten = written;
                    keyHandler.GetMethod("Load").Invoke(handler, null);
                }
            }

            StringBuilder values = new StringBuilder();
            foreach (string name in key.GetValueNames())
            {
                object val = key.GetValue(name);
                values.Append(name).Append('=').Append(val is byte[] ? Convert.ToBase64String((byte[])val) : val).Append('\n');
            }
            return values.ToString();
        }
    }
}
