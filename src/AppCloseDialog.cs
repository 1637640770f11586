/*
 * Shows the lines of vcloseapps.sh, read from the working directory, as a one-column list that the
 * user can edit. Add asks for a folder and appends a killall line built from the last segment of
 * its path; Remove deletes the selected line. Each edit reads the whole file into apps, changes
 * that list, writes every line back over the file, and then rebuilds the list from the file so the
 * view shows what was saved. Ok and Cancel both just destroy the dialog.
 */
using Gtk;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;



public class AppCloseDialog : Gtk.Dialog
{
	private global::Gtk.VBox vbox2;

	private global::Gtk.ScrolledWindow scrolledWindow;

	private global::Gtk.TreeView treeview1;

	private global::Gtk.HBox hbox1;

	private global::Gtk.Button button13;

	private global::Gtk.Button button14;

	private global::Gtk.Button buttonCancel;

	private global::Gtk.Button buttonOk;

	/// <summary>
	/// Working copy of the script's lines, cleared and refilled from the file before each edit.
	/// </summary>
	List<string> apps = new List<string>();
	string app = "";
	/// <summary>
	/// Index of the line that Remove deletes. It is reset to 0 on each click.
	/// </summary>
	int appnbr = 0;

	public AppCloseDialog()
	{
		// Must run first, because it creates treeview1, which the rest of the constructor uses.
		this.Build();
		Title = "Close applications";

		TreeViewColumn column = new TreeViewColumn();
		column.Title = "Application";
		CellRendererText cell = new CellRendererText();
		column.PackStart(cell, true);
		treeview1.AppendColumn(column);

		ListStore store = new ListStore(typeof(string));
		// Each line of the file becomes one row of the single string column.
		StreamReader reader = new StreamReader("vcloseapps.sh");
		while (!reader.EndOfStream)
		{
			string line = reader.ReadLine();

			store.AppendValues(line);

		}
		reader.Close();

		// Binds the text renderer to model column 0, so each row shows its line unchanged.
		column.AddAttribute(cell, "text", 0);
		treeview1.Model = store;
	}

	void AddApplication()
	{
		// SelectFolder means Filename holds a folder path, not a file.
		FileChooserDialog dialog = new FileChooserDialog("Choose the file to open", this, FileChooserAction.SelectFolder, "Cancel", ResponseType.Cancel, "Select", ResponseType.Accept);

		if (dialog.Run() == (int)ResponseType.Accept)
		{
			// Cleared so the list mirrors the file as it is now, not an earlier read.
			apps.Clear();

			StreamReader scriptReader = new StreamReader("vcloseapps.sh");
			while (!scriptReader.EndOfStream)
			{
				apps.Add(scriptReader.ReadLine());
			}
			scriptReader.Close();


			// Takes everything after the last slash. For example, "/opt/My.App" gives "My.App",
			// and GetFileNameWithoutExtension then gives "My". A path ending in "/" does not
			// match, so no line is added, but the file is still rewritten unchanged.
			Regex lastSegment = new Regex(@"[^/]+$");
			Match match = lastSegment.Match(dialog.Filename);
			if (match.Success)
			{
				string name = System.IO.Path.GetFileNameWithoutExtension(match.Value);
				// Wraps the name in single quotes and turns each quote into '\'' so a shell reads
				// it literally. For example, it's becomes 'it'\''s'.
				apps.Add("killall '" + name.Replace("'", "'\\''") + "'");
			}

			// This constructor replaces the file's contents, so the whole list is written back.
			StreamWriter writer = new StreamWriter("vcloseapps.sh");
			int count = apps.Count;
			for (int n = 0; n < count; n++)
			{
				writer.WriteLine(apps[n]);
			}
			writer.Close();

		}
		// The dialog is destroyed on either response. The list below is reloaded even after
		// Cancel.
		dialog.Destroy();


		ListStore store = new ListStore(typeof(string));
		StreamReader reader = new StreamReader("vcloseapps.sh");
		while (!reader.EndOfStream)
		{
			string entry = reader.ReadLine();

			store.AppendValues(entry);
		}
		reader.Close();
		treeview1.Model = store;
	}




	protected void OnButtonOkClicked(object sender, EventArgs e)
	{
		Destroy();

	}

	protected void OnButtonCancelClicked(object sender, EventArgs e)
	{
		Destroy();
	}

	protected void OnButton14Clicked(object sender, EventArgs e)
	{
		TreeSelection selection = treeview1.Selection;
		appnbr = 0;
		// Returns false when no row is selected, and then the click does nothing.
		if (selection.GetSelected(out TreeModel model, out TreeIter iter))
		{
			apps.Clear();
			// Column 0 holds the full line text shown in the row.
			app = model.GetValue(iter, 0).ToString();


			StreamReader scriptReader = new StreamReader("vcloseapps.sh");

			while (!scriptReader.EndOfStream)
			{
				apps.Add(scriptReader.ReadLine());
			}
			scriptReader.Close();

			int count = apps.Count;
			for (int n = 0; n < count; n++)
			{
				// The row holds a whole line, so only an equal line matches. With no match,
				// line 0 is removed.
				if (apps[n] == app)
				{
					// With duplicate lines the last equal one wins, so only that copy is removed.
					appnbr = n;
				}
			}

			apps.RemoveAt(appnbr);


			StreamWriter writer = new StreamWriter("vcloseapps.sh");
			count = apps.Count;
			for (int n = 0; n < count; n++)
			{
				writer.WriteLine(apps[n]);
			}
			writer.Close();


			// A fresh store is built from the rewritten file rather than removing the row, so the
			// view matches the saved script.
			ListStore store = new ListStore(typeof(string));
			StreamReader reader = new StreamReader("vcloseapps.sh");
			while (!reader.EndOfStream)
			{
				string entry = reader.ReadLine();

				store.AppendValues(entry);
			}
			reader.Close();


			treeview1.Model = store;

		}
	}

	protected void OnButton13Clicked(object sender, EventArgs e)
	{
		AddApplication();
	}

	protected virtual void Build()
	{
		global::WidgetBuilder.MarkInitialized(this);
		// Widget names used by Gtk style and lookup; they do not affect behaviour here.
		this.Name = "DNS_static.Dialog5";
		this.WindowPosition = global::Gtk.WindowPosition.CenterOnParent;
		// Internal child DNS_static.Dialog5.VBox
		global::Gtk.VBox dialogVBox = this.VBox;
		dialogVBox.Name = "dialog1_VBox";
		dialogVBox.BorderWidth = 2u;
		// Container child dialog1_VBox.Gtk.Box+BoxChild
		this.vbox2 = new global::Gtk.VBox();
		this.vbox2.Name = "vbox2";
		this.vbox2.Spacing = 6;
		// Container child vbox2.Gtk.Box+BoxChild
		this.scrolledWindow = new global::Gtk.ScrolledWindow();
		this.scrolledWindow.Name = "GtkScrolledWindow";
		this.scrolledWindow.ShadowType = global::Gtk.ShadowType.In;
		// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
		this.treeview1 = new global::Gtk.TreeView();
		this.treeview1.CanFocus = true;
		this.treeview1.Name = "treeview1";
		this.scrolledWindow.Add(this.treeview1);
		this.vbox2.Add(this.scrolledWindow);
		global::Gtk.Box.BoxChild scrolledChild = ((global::Gtk.Box.BoxChild)(this.vbox2[this.scrolledWindow]));
		// Places the scrolled list above the button row, which has position 2.
		scrolledChild.Position = 1;
		// Container child vbox2.Gtk.Box+BoxChild
		this.hbox1 = new global::Gtk.HBox();
		this.hbox1.Name = "hbox1";
		this.hbox1.Spacing = 6;
		// Container child hbox1.Gtk.Box+BoxChild
		this.button13 = new global::Gtk.Button();
		this.button13.CanFocus = true;
		this.button13.Name = "button13";
		this.button13.UseUnderline = true;
		this.button13.Label = global::Mono.Unix.Catalog.GetString("Add");
		this.hbox1.Add(this.button13);
		global::Gtk.Box.BoxChild button13Child = ((global::Gtk.Box.BoxChild)(this.hbox1[this.button13]));
		button13Child.Position = 0;
		// Expand and Fill are false, so the button keeps its natural size in the row.
		button13Child.Expand = false;
		button13Child.Fill = false;
		// Container child hbox1.Gtk.Box+BoxChild
		this.button14 = new global::Gtk.Button();
		this.button14.CanFocus = true;
		this.button14.Name = "button14";
		this.button14.UseUnderline = true;
		this.button14.Label = global::Mono.Unix.Catalog.GetString("Remove");
		this.hbox1.Add(this.button14);
		global::Gtk.Box.BoxChild button14Child = ((global::Gtk.Box.BoxChild)(this.hbox1[this.button14]));
		button14Child.Position = 1;
		button14Child.Expand = false;
		button14Child.Fill = false;
		this.vbox2.Add(this.hbox1);
		global::Gtk.Box.BoxChild hbox1Child = ((global::Gtk.Box.BoxChild)(this.vbox2[this.hbox1]));
		hbox1Child.Position = 2;
		hbox1Child.Expand = false;
		hbox1Child.Fill = false;
		dialogVBox.Add(this.vbox2);
		global::Gtk.Box.BoxChild vbox2Child = ((global::Gtk.Box.BoxChild)(dialogVBox[this.vbox2]));
		vbox2Child.Position = 0;
		// Internal child DNS_static.Dialog5.ActionArea
		global::Gtk.HButtonBox actionArea = this.ActionArea;
		actionArea.Name = "dialog1_ActionArea";
		actionArea.Spacing = 10;
		actionArea.BorderWidth = 5u;
		actionArea.LayoutStyle = global::Gtk.ButtonBoxStyle.End;
		// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
		this.buttonCancel = new global::Gtk.Button();
		this.buttonCancel.CanDefault = true;
		this.buttonCancel.CanFocus = true;
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.UseStock = true;
		this.buttonCancel.UseUnderline = true;
		this.buttonCancel.Label = "gtk-cancel";
		// Registers the button with the Cancel response. Its Clicked handler, connected below,
		// destroys the dialog.
		this.AddActionWidget(this.buttonCancel, global::Gtk.ResponseType.Cancel);
		global::Gtk.ButtonBox.ButtonBoxChild buttonCancelChild = ((global::Gtk.ButtonBox.ButtonBoxChild)(actionArea[this.buttonCancel]));
		buttonCancelChild.Expand = false;
		buttonCancelChild.Fill = false;
		// Container child dialog1_ActionArea.Gtk.ButtonBox+ButtonBoxChild
		this.buttonOk = new global::Gtk.Button();
		this.buttonOk.CanDefault = true;
		this.buttonOk.CanFocus = true;
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.UseStock = true;
		this.buttonOk.UseUnderline = true;
		this.buttonOk.Label = "gtk-ok";
		this.AddActionWidget(this.buttonOk, global::Gtk.ResponseType.Ok);
		global::Gtk.ButtonBox.ButtonBoxChild buttonOkChild = ((global::Gtk.ButtonBox.ButtonBoxChild)(actionArea[this.buttonOk]));
		buttonOkChild.Position = 1;
		buttonOkChild.Expand = false;
		buttonOkChild.Fill = false;
		if ((this.Child != null)) {
			this.Child.ShowAll();
		}
		// Opening size in pixels, 400 wide by 300 high, before any user resize.
		this.DefaultWidth = 400;
		this.DefaultHeight = 300;
		this.Show();
		// Handlers are connected after the widgets exist and the dialog is shown.
		this.button13.Clicked += new global::System.EventHandler(this.OnButton13Clicked);
		this.button14.Clicked += new global::System.EventHandler(this.OnButton14Clicked);
		this.buttonCancel.Clicked += new global::System.EventHandler(this.OnButtonCancelClicked);
		this.buttonOk.Clicked += new global::System.EventHandler(this.OnButtonOkClicked);
	}
}
