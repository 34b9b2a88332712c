using System;
using System.Windows.Forms;

namespace AddressBookRoulette
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The form loads its contacts and sounds in its constructor, before the message loop
            // starts.
            Application.Run(new AddressBookRouletteForm());
        }
    }
}
