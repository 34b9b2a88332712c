using System;
using System.Windows.Forms;

namespace PlayWithYourFriends
{
	static class Program
	{
		[MTAThread]
		static void Main()
		{
			using( GameForm frm = new GameForm() )
			{
                // Graphics must exist before Show, since the first paint calls Render, which uses
                // the device.
                frm.InitializeGraphics();
                frm.Show();
				
				// Start message pump, waiting for windows messages to process.
				// Pass control over to Windows. We are now event-driven.
                Application.Run(frm);
			}
		}
	}
}
