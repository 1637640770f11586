using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Test helpers: one Gtk.Application.Init for the run, a fresh working folder per test, widgets found
/// by the Name that Build() gives them, and modal windows answered from a GLib.Timeout.
/// </summary>
static class Gui
{
	static Gui ()
	{
		Gtk.Application.Init ();
	}

	/// <summary>Closes the windows an earlier test left open and works in a new empty folder.</summary>
	public static string NewWorkFolder (params string[] files)
	{
		foreach (Gtk.Window window in Gtk.Window.ListToplevels ())
			if (window.Visible)
				window.Destroy ();
		string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Directory.CreateDirectory (folder);
		Environment.CurrentDirectory = folder;
		foreach (string file in files)
			File.WriteAllText (file, "");
		return folder;
	}

	public static void Flush ()
	{
		while (Gtk.Application.EventsPending ())
			Gtk.Application.RunIteration ();
	}

	public static T Find<T> (Gtk.Widget root, string name) where T : Gtk.Widget
	{
		if (root.Name == name)
			return (T)root;
		Gtk.Container container = root as Gtk.Container;
		if (container == null)
			return null;
		return container.Children.Select (child => Find<T> (child, name)).FirstOrDefault (found => found != null);
	}

	public static T Toplevel<T> () where T : Gtk.Window
	{
		return Gtk.Window.ListToplevels ().OfType<T> ().FirstOrDefault (window => window.Visible);
	}

	/// <summary>Polls the next modal window of type T until respond reports that it answered.</summary>
	public static void Answer<T> (Func<T, bool> respond) where T : Gtk.Window
	{
		GLib.Timeout.Add (50, () => {
			T window = Toplevel<T> ();
			return window == null || !respond (window);
		});
	}

	public static List<string> Rows (Gtk.TreeView view)
	{
		List<string> rows = new List<string> ();
		view.Model.Foreach ((model, path, iter) => {
			rows.Add ((string)model.GetValue (iter, 0));
			return false;
		});
		return rows;
	}
}
