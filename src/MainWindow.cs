/*
 * Builds a toplevel window whose three buttons each construct one dialog: start, close or
 * register. Its delete event stops the GTK main loop. Build nests the buttons in vbox1, places
 * vbox1 in dnsStaticWidget and that in the window, shows them, and attaches the event handlers
 * last.
 */
using System;
using Gtk;

/// <summary>
/// Toplevel window that opens the start, close and registration dialogs; closing it ends the program.
/// </summary>
public class MainWindow : Gtk.Window
{
	private DnsStaticWidget dnsStaticWidget;
	private Gtk.VBox vbox1;
	private Gtk.Button buttonStartApps;
	private Gtk.Button buttonCloseApps;
	private Gtk.Button buttonRegister;

	public MainWindow () : base (Gtk.WindowType.Toplevel)
	{
		this.Build ();
	}

	protected void OnDeleteEvent (object sender, DeleteEventArgs a)
	{
		Application.Quit ();
		// Setting RetVal to true marks the delete event as handled, so GTK does not go on to
		// destroy the window; Application.Quit ends the main loop instead.
		a.RetVal = true;
	}

	protected void OnButtonStartAppsClicked (object sender, EventArgs e)
	{
		// The new dialog is not stored, and nothing in this class later closes or destroys it.
		new StartAppsDialog ();
	}

	protected void OnButtonCloseAppsClicked (object sender, EventArgs e)
	{
		new AppCloseDialog ();
	}

	protected void OnButtonRegisterClicked (object sender, EventArgs e)
	{
		new RegisterDialog ();
	}

	protected virtual void Build ()
	{
		WidgetBuilder.MarkInitialized (this);
		this.Name = "MainWindow";
		// Catalog.GetString looks the title up in the translation catalog, as it does for each
		// button label.
		this.Title = Mono.Unix.Catalog.GetString ("Start and close applications");
		this.WindowPosition = Gtk.WindowPosition.Center;
		this.dnsStaticWidget = new DnsStaticWidget ();
		this.dnsStaticWidget.Name = "dnsStaticWidget";
		this.vbox1 = new Gtk.VBox ();
		this.vbox1.Name = "vbox1";
		this.vbox1.Spacing = 6;
		// BorderWidth is unsigned, hence the 6u literal.
		this.vbox1.BorderWidth = 6u;
		this.buttonStartApps = new Gtk.Button ();
		this.buttonStartApps.CanFocus = true;
		// The tests find widgets by these Name strings, so renaming one breaks its lookup.
		this.buttonStartApps.Name = "buttonStartApps";
		this.buttonStartApps.Label = Mono.Unix.Catalog.GetString ("Start applications");
		this.vbox1.Add (this.buttonStartApps);
		this.buttonCloseApps = new Gtk.Button ();
		this.buttonCloseApps.CanFocus = true;
		this.buttonCloseApps.Name = "buttonCloseApps";
		this.buttonCloseApps.Label = Mono.Unix.Catalog.GetString ("Close applications");
		this.vbox1.Add (this.buttonCloseApps);
		this.buttonRegister = new Gtk.Button ();
		this.buttonRegister.CanFocus = true;
		this.buttonRegister.Name = "buttonRegister";
		this.buttonRegister.Label = Mono.Unix.Catalog.GetString ("Register");
		this.vbox1.Add (this.buttonRegister);
		this.dnsStaticWidget.Add (this.vbox1);
		this.Add (this.dnsStaticWidget);
		// ShowAll makes every nested widget visible before the window itself is shown.
		if (this.Child != null) {
			this.Child.ShowAll ();
		}
		// The default size is set before Show, so the first display already uses 300 by 150.
		this.DefaultWidth = 300;
		this.DefaultHeight = 150;
		this.Show ();
		// The handlers are attached after the window is built and shown.
		this.DeleteEvent += new Gtk.DeleteEventHandler (this.OnDeleteEvent);
		this.buttonStartApps.Clicked += new System.EventHandler (this.OnButtonStartAppsClicked);
		this.buttonCloseApps.Clicked += new System.EventHandler (this.OnButtonCloseAppsClicked);
		this.buttonRegister.Clicked += new System.EventHandler (this.OnButtonRegisterClicked);
	}
}
