/*
 * Initializes GTK, shows the main window, then blocks running the event loop.
 */
using Gtk;

internal class Program
{
	public static void Main (string[] args)
	{
		Gtk.Application.Init ();

		MainWindow win = new MainWindow ();

		win.Show ();
		Application.Run ();
	}
}
