/*
 * Runs the same add, cancel and remove sequence against the start and close dialogs through
 * EditList. Each case seeds a script with two lines and accepts a bundle folder in the file
 * chooser. The dialog must then append one quoted line to both the file and its tree view. A
 * cancelled chooser must change nothing, and removing row 1 must drop the second line.
 */
using System;
using System.IO;
using Xunit;

public class AppListTests
{
	[Fact]
	public void StartAppsAddsCancelsAndRemovesLines ()
	{
		// The apostrophe ends the quoted string, so the expected line has Bob'\''s: close quote,
		// escaped quote, reopen.
		EditList (() => new StartAppsDialog (), "vstartapps.sh", "button530", "button531",
			"open -a '/Applications/Mail.app'", "open -a '/Applications/Safari.app'",
			"Bob's Tools.app", folder => "open -a '" + folder + "/Bob'\\''s Tools.app'");
	}

	[Fact]
	public void CloseAppsAddsCancelsAndRemovesLines ()
	{
		// The expected line drops ".app" and the folder path, so the folder argument goes unused.
		EditList (() => new AppCloseDialog (), "vcloseapps.sh", "button13", "button14",
			"killall 'Mail'", "killall 'Safari'",
			"It's Mine.app", folder => "killall 'It'\\''s Mine'");
	}

	static void EditList (Func<Gtk.Dialog> open, string script, string add, string remove,
		string first, string second, string bundle, Func<string, string> added)
	{
		string folder = Gui.NewWorkFolder ();
		// The relative script path lands in the working folder that NewWorkFolder just set.
		File.WriteAllLines (script, new[] { first, second });
		string chosen = Path.Combine (folder, bundle);
		Directory.CreateDirectory (chosen);
		Gtk.Dialog dialog = open ();
		Gtk.TreeView list = Gui.Find<Gtk.TreeView> (dialog, "treeview1");
		Assert.Equal (new[] { first, second }, Gui.Rows (list));

		// The chooser loads the folder in the background; it is answered once it names the choice.
		Gui.Answer<Gtk.FileChooserDialog> (chooser => {
			if (chooser.Filename != chosen) {
				chooser.SetFilename (chosen);
				// Returning false keeps the timeout polling until the chooser reports the chosen
				// path.
				return false;
			}
			chooser.Respond (Gtk.ResponseType.Accept);
			return true;
		});
		// Answer is queued before the click so its timeout is already pending when the chooser
		// appears.
		Gui.Find<Gtk.Button> (dialog, add).Click ();
		string line = added (folder);
		string[] withAdded = { first, second, line };
		Assert.Equal (withAdded, File.ReadAllLines (script));
		Assert.Equal (withAdded, Gui.Rows (list));

		Gui.Answer<Gtk.FileChooserDialog> (chooser => {
			chooser.Respond (Gtk.ResponseType.Cancel);
			return true;
		});
		Gui.Find<Gtk.Button> (dialog, add).Click ();
		Assert.Equal (withAdded, File.ReadAllLines (script));
		Assert.Equal (withAdded, Gui.Rows (list));

		// Path "1" is the zero-based second row, so the second line is the one expected to go.
		list.Selection.SelectPath (new Gtk.TreePath ("1"));
		Gui.Find<Gtk.Button> (dialog, remove).Click ();
		string[] removed = { first, line };
		Assert.Equal (removed, File.ReadAllLines (script));
		Assert.Equal (removed, Gui.Rows (list));
		dialog.Destroy ();
	}
}
