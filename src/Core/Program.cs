/*
 * Serves as the process entry point, passing the command-line arguments unchanged to
 * MainClass.Main.
 */
using LogicPaletStd;
using LogicPaletStdViews;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Eto.GtkSharp;

namespace LogicPaletLinux.Core
{
	class Program
	{
		static void Main(string[] args)
		{
			MainClass.Main(args);
		}
	}
}
