/*
 * Tries three inputs: an empty first entry, an empty second entry, and both filled with sample
 * values. Each must produce a message starting "Registration failed" and leave no vlic.lh in the
 * working folder.
 */
using System.IO;
using Xunit;

public class RegisterDialogTests
{
	[Fact]
	public void EmptyOrWrongInputIsRefusedAndWritesNoLicence ()
	{
		Gui.NewWorkFolder ();
		RegisterDialog dialog = new RegisterDialog ();
		foreach (string[] input in new[] { new[] { "", "0123456789abcdef" }, new[] { "user@example.com", "" }, new[] { "user@example.com", "0123456789abcdef" } }) {
			Gui.Find<Gtk.Entry> (dialog, "entry1").Text = input[0];
			Gui.Find<Gtk.Entry> (dialog, "entry2").Text = input[1];
			string message = null;
			Gui.Answer<Gtk.MessageDialog> (box => {
				message = box.Text;
				box.Respond (Gtk.ResponseType.Ok);
				return true;
			});
			Gui.Find<Gtk.Button> (dialog, "buttonRegister").Click ();
			Assert.StartsWith ("Registration failed", message);
			Assert.False (File.Exists ("vlic.lh"));
		}
		dialog.Destroy ();
	}
}
