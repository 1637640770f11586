/*
 * Shows and edits the lines of vstartapps.sh, a text file in the working directory, one row per
 * line. The constructor builds the widgets and loads the file into the tree view. Add and Remove
 * each read the whole file into apps, change that list, rewrite the file and then rebuild the view
 * from the file, so the view is never edited directly and always mirrors what was written. OK and
 * Cancel both just close the dialog, because every change is already on disk by then.
 */
using System;
using System.Text;
using System.IO;

public class StartAppsDialog : Gtk.Dialog
{
	private Gtk.TreeViewColumn col;
	private Gtk.CellRendererText colr;
	private Gtk.VBox vbox2;
	private Gtk.ScrolledWindow GtkScrolledWindow;
	private Gtk.TreeView treeview1;
	private Gtk.HBox hbox1;
	private Gtk.Button button530;
	private Gtk.Button button531;
	private Gtk.Button buttonCancel;
	private Gtk.Button buttonOk;
	/// <summary>
	/// Text of the row selected for removal, set in OnButton531Clicked.
	/// </summary>
	private string chosen = "";

	/// <summary>
	/// Scratch copy of the file's lines, cleared and refilled on each add or remove.
	/// </summary>
	private System.Collections.Generic.List<string> apps = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Index of the line to drop, reset to 0 before each removal.
	/// </summary>
	private int removeIndex = 0;

	public StartAppsDialog ()
	{
		this.Build ();
		this.Title = "Start applications";

		FillAppList();
	}
	/// <summary>
	/// Creates the one text column and fills a one-string ListStore with each line of
	/// vstartapps.sh; the file must already exist or the StreamReader constructor throws.
	/// </summary>
	void FillAppList() 
	{
		col = new Gtk.TreeViewColumn ();
		col.Title = "Application";
		colr = new Gtk.CellRendererText ();
		col.PackStart (colr, true);
		treeview1.AppendColumn (col);
		Gtk.ListStore model = new Gtk.ListStore (typeof(string));
		StreamReader sr = new StreamReader ("vstartapps.sh");
		while (!sr.EndOfStream)
		{
			String line;
			line = sr.ReadLine();

			model.AppendValues (line);
		}
		sr.Close ();
		// Binds the renderer's text property to model column 0; without it the rows would render
		// blank.
		col.AddAttribute(colr,"text",0);
		treeview1.Model = model;


	}
	/// <summary>
	/// Lets the user pick a folder; on Select, appends an open -a command for it to the file, then
	/// reloads the view.
	/// </summary>
	void AddApplication() 
	{
		Gtk.FileChooserDialog dialog = new Gtk.FileChooserDialog("Choose the file to open", this, Gtk.FileChooserAction.SelectFolder, "Cancel",Gtk.ResponseType.Cancel, "Select",Gtk.ResponseType.Accept); 
		if (dialog.Run () == (int)Gtk.ResponseType.Accept){
			apps.Clear();
			StreamReader sr = new StreamReader ("vstartapps.sh");
			while (!sr.EndOfStream)
			{
				// this reads each line from the text file
				apps.Add(sr.ReadLine());
			}

			sr.Close ();
			// Wraps the path in single quotes and turns each embedded quote into '\'' (close,
			// escaped quote, reopen), so /A/Bob's App becomes open -a '/A/Bob'\''s App'.
			apps.Add("open -a '" + dialog.Filename.Replace("'", "'\\''") + "'");

			// The file is rewritten in full from apps, existing lines first and the new command
			// last.
			StreamWriter writer = new StreamWriter("vstartapps.sh");
			int count = apps.Count;
			for (int i = 0;i<count;i++) {
				writer.WriteLine(apps[i]);
			}
			writer.Close ();
	
		}
		// The chooser is destroyed on either response, and the reload below runs even after
		// Cancel, redisplaying the unchanged file.
		dialog.Destroy ();

		Gtk.ListStore store = new Gtk.ListStore (typeof(string));
		StreamReader reader = new StreamReader ("vstartapps.sh");
		while (!reader.EndOfStream)
		{
			String line;
			line = reader.ReadLine();

			store.AppendValues (line);
		}
		reader.Close ();
		treeview1.Model = store;
	}
	protected void OnButtonOkClicked (object sender, EventArgs e)
	{
		this.Destroy ();
	}
	protected void OnButtonCancelClicked (object sender, EventArgs e)
	{
		this.Destroy ();
	}
	/// <summary>
	/// Add button: appends a chosen folder to the list.
	/// </summary>
	protected void OnButton530Clicked (object sender, EventArgs e)
	{
		AddApplication ();
	}
	/// <summary>
	/// Remove button: deletes the selected line from the file and reloads the view.
	/// </summary>
	protected void OnButton531Clicked (object sender, EventArgs e)
	{
		Gtk.TreeSelection selected = treeview1.Selection;
		removeIndex = 0;
		Gtk.TreeModel model;
		Gtk.TreeIter iter;
		// With no row selected nothing is read, written or reloaded.
		if(selected.GetSelected(out model, out iter))
		{
			apps.Clear();
			chosen = model.GetValue(iter, 0).ToString();
			StreamReader sr = new StreamReader ("vstartapps.sh");
			while (!sr.EndOfStream)
			{
				// this reads each line from the text file
				apps.Add(sr.ReadLine());
			}

			sr.Close ();
			int count = apps.Count;
			
			// The loop runs to the end, so with duplicate lines the last match wins: for lines [a,
			// b, a] with a selected, removeIndex ends at 2.
			for (int i = 0; i< count; i++) {
				if (apps [i] == chosen) {
					removeIndex = i;
				}
			}
			apps.RemoveAt (removeIndex);
			StreamWriter writer = new StreamWriter("vstartapps.sh");
			count = apps.Count;
			for (int i = 0;i<count;i++) {
				writer.WriteLine(apps[i]);
			}
			writer.Close ();
			// Rebuilds the view from the rewritten file rather than from apps, as AddApplication
			// does.
			Gtk.ListStore store = new Gtk.ListStore (typeof(string));
			StreamReader reader = new StreamReader ("vstartapps.sh");
			while (!reader.EndOfStream)
			{
				String line;
				line = reader.ReadLine();

				store.AppendValues (line);
			}
			reader.Close ();
			treeview1.Model = store;
		} 
	}

	/// <summary>
	/// Puts the list in a scrolled window above an Add/Remove button row, adds Cancel and OK to the
	/// action area, and wires all four buttons' Clicked events.
	/// </summary>
	protected virtual void Build ()
	{
		WidgetBuilder.MarkInitialized (this);
		this.Name = "DNS_static.Dialog3";
		this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
		Gtk.VBox dialogVBox = this.VBox;
		dialogVBox.Name = "dialog1_VBox";
		dialogVBox.BorderWidth = 2u;
		this.vbox2 = new Gtk.VBox ();
		this.vbox2.Name = "vbox2";
		this.vbox2.Spacing = 6;
		this.GtkScrolledWindow = new Gtk.ScrolledWindow ();
		this.GtkScrolledWindow.Name = "GtkScrolledWindow";
		this.GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
		this.treeview1 = new Gtk.TreeView ();
		this.treeview1.CanFocus = true;
		this.treeview1.Name = "treeview1";
		this.GtkScrolledWindow.Add (this.treeview1);
		this.vbox2.Add (this.GtkScrolledWindow);
		Gtk.Box.BoxChild scrolledChild = (Gtk.Box.BoxChild)this.vbox2 [this.GtkScrolledWindow];
		scrolledChild.Position = 1;
		this.hbox1 = new Gtk.HBox ();
		this.hbox1.Name = "hbox1";
		this.hbox1.Spacing = 6;
		this.button530 = new Gtk.Button ();
		this.button530.CanFocus = true;
		this.button530.Name = "button530";
		this.button530.UseUnderline = true;
		this.button530.Label = Mono.Unix.Catalog.GetString ("Add");
		this.hbox1.Add (this.button530);
		Gtk.Box.BoxChild button530Child = (Gtk.Box.BoxChild)this.hbox1 [this.button530];
		button530Child.Position = 0;
		button530Child.Expand = false;
		button530Child.Fill = false;
		this.button531 = new Gtk.Button ();
		this.button531.CanFocus = true;
		this.button531.Name = "button531";
		this.button531.UseUnderline = true;
		this.button531.Label = Mono.Unix.Catalog.GetString ("Remove");
		this.hbox1.Add (this.button531);
		Gtk.Box.BoxChild button531Child = (Gtk.Box.BoxChild)this.hbox1 [this.button531];
		button531Child.Position = 1;
		button531Child.Expand = false;
		button531Child.Fill = false;
		this.vbox2.Add (this.hbox1);
		Gtk.Box.BoxChild hbox1Child = (Gtk.Box.BoxChild)this.vbox2 [this.hbox1];
		hbox1Child.Position = 2;
		hbox1Child.Expand = false;
		hbox1Child.Fill = false;
		dialogVBox.Add (this.vbox2);
		Gtk.Box.BoxChild vbox2Child = (Gtk.Box.BoxChild)dialogVBox [this.vbox2];
		vbox2Child.Position = 0;
		Gtk.HButtonBox actionArea = this.ActionArea;
		actionArea.Name = "dialog1_ActionArea";
		actionArea.Spacing = 10;
		actionArea.BorderWidth = 5u;
		actionArea.LayoutStyle = Gtk.ButtonBoxStyle.End;
		this.buttonCancel = new Gtk.Button ();
		this.buttonCancel.CanDefault = true;
		this.buttonCancel.CanFocus = true;
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.UseStock = true;
		this.buttonCancel.UseUnderline = true;
		this.buttonCancel.Label = "gtk-cancel";
		this.AddActionWidget (this.buttonCancel, Gtk.ResponseType.Cancel);
		Gtk.ButtonBox.ButtonBoxChild buttonCancelChild = (Gtk.ButtonBox.ButtonBoxChild)actionArea [this.buttonCancel];
		buttonCancelChild.Expand = false;
		buttonCancelChild.Fill = false;
		this.buttonOk = new Gtk.Button ();
		this.buttonOk.CanDefault = true;
		this.buttonOk.CanFocus = true;
		this.buttonOk.Name = "buttonOk";
		this.buttonOk.UseStock = true;
		this.buttonOk.UseUnderline = true;
		this.buttonOk.Label = "gtk-ok";
		this.AddActionWidget (this.buttonOk, Gtk.ResponseType.Ok);
		Gtk.ButtonBox.ButtonBoxChild buttonOkChild = (Gtk.ButtonBox.ButtonBoxChild)actionArea [this.buttonOk];
		buttonOkChild.Position = 1;
		buttonOkChild.Expand = false;
		buttonOkChild.Fill = false;
		if (this.Child != null) {
			this.Child.ShowAll ();
		}
		this.DefaultWidth = 400;
		this.DefaultHeight = 300;
		this.Show ();
		// button530 is labeled Add and button531 Remove.
		this.button530.Clicked += new System.EventHandler (this.OnButton530Clicked);
		this.button531.Clicked += new System.EventHandler (this.OnButton531Clicked);
		this.buttonCancel.Clicked += new System.EventHandler (this.OnButtonCancelClicked);
		this.buttonOk.Clicked += new System.EventHandler (this.OnButtonOkClicked);
	}
}
