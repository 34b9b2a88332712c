// Stand-in for the device's system-state service (Microsoft.WindowsMobile.Status). The device's
// state is read from a plain text file named by the environment variable SYSTEMSTATE_FILE, with
// lines such as "HardwareHeadsetPresent=1"; writing that file plugs or pulls the headset.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Status
{
    public enum SystemProperty
    {
        HardwareHeadsetPresent
    }

    public class ChangeEventArgs : EventArgs
    {
        private readonly object newValue;

        public ChangeEventArgs(object newValue)
        {
            this.newValue = newValue;
        }

        public object NewValue
        {
            get { return newValue; }
        }
    }

    public delegate void ChangeEventHandler(object sender, ChangeEventArgs args);

    public class SystemState
    {
        private readonly SystemProperty property;
        private readonly Timer timer = new Timer();
        private object lastValue;

        public event ChangeEventHandler Changed;

        public SystemState(SystemProperty property)
        {
            this.property = property;
            lastValue = GetValue(property);
            // A forms timer polls the file, so Changed comes on the form's thread as on the device.
            timer.Interval = 250;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Enabled = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            object value = GetValue(property);
            if (Equals(value, lastValue))
                return;
            lastValue = value;
            if (Changed != null)
                Changed(this, new ChangeEventArgs(value));
        }

        /// <summary>
        /// The property's value now: an int, or null where the state file or its line is missing.
        /// </summary>
        public static object GetValue(SystemProperty property)
        {
            string path = Environment.GetEnvironmentVariable("SYSTEMSTATE_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            string prefix = property.ToString() + "=";
            foreach (string line in File.ReadAllLines(path))
            {
                int value;
                if (line.StartsWith(prefix) && int.TryParse(line.Substring(prefix.Length).Trim(), out value))
                    return value;
            }
            return null;
        }
    }
}
