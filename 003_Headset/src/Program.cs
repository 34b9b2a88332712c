using System;
using System.Windows.Forms;

namespace Headset
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks until the form closes or Application.Exit is called.
            Application.Run(new HeadsetForm());
        }
    }
}
