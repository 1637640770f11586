/*
 * Shows the main window and checks that its child requests the same size as vbox1. Each button
 * must carry its label, a real allocation and open its dialog. A delete event is then sent inside
 * a running main loop, which must report it handled and end.
 */
using Xunit;

public class MainWindowTests
{
	[Fact]
	public void ButtonsHaveARealSizeAndOpenTheirDialogsAndClosingQuits ()
	{
		Gui.NewWorkFolder ("vstartapps.sh", "vcloseapps.sh");
		MainWindow window = new MainWindow ();
		window.Show ();
		Gui.Flush ();
		Assert.Equal (Gui.Find<Gtk.VBox> (window, "vbox1").SizeRequest (), window.Child.SizeRequest ());
		Open<StartAppsDialog> (window, "buttonStartApps", "Start applications");
		Open<AppCloseDialog> (window, "buttonCloseApps", "Close applications");
		Open<RegisterDialog> (window, "buttonRegister", "Register");

		bool timedOut = false;
		// If the delete handler never quits the loop, this guard quits it after five seconds and
		// sets timedOut, so the test fails instead of hanging.
		uint guard = GLib.Timeout.Add (5000, () => {
			timedOut = true;
			Gtk.Application.Quit ();
			return false;
		});
		bool handled = false;
		GLib.Timeout.Add (10, () => {
			// ProcessEvent returns the RetVal that OnDeleteEvent set.
			handled = window.ProcessEvent (Gdk.EventHelper.New (Gdk.EventType.Delete));
			return false;
		});
		Gtk.Application.Run ();
		// The guard is removed so it cannot fire in a later test.
		GLib.Source.Remove (guard);
		Assert.False (timedOut);
		Assert.True (handled);
		window.Destroy ();
	}

	static void Open<T> (MainWindow window, string name, string label) where T : Gtk.Window
	{
		Gtk.Button button = Gui.Find<Gtk.Button> (window, name);
		Assert.Equal (label, button.Label);
		Assert.True (button.Visible && button.Allocation.Width > 20 && button.Allocation.Height > 10);
		// No such dialog may exist beforehand, so the one found afterwards was made by this click.
		Assert.Null (Gui.Toplevel<T> ());
		button.Click ();
		T dialog = Gui.Toplevel<T> ();
		Assert.NotNull (dialog);
		dialog.Destroy ();
	}
}
