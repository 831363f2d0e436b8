/*
 * Runs MainForm on the Windows Forms message loop from a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace LorneNia
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
