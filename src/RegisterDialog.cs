/*
 * Checks a license code typed by the user against one derived from the typed email address and, on
 * a match, saves both to a file. Build lays out the widgets and wires the two buttons. Pressing OK
 * runs OnButtonRegisterClicked, which calls ComputeExpectedLicense to fill expectedLicense from
 * entry1 and then compares that value with entry2. On a match it calls justwrite, reports success
 * and closes the dialog. Any failed check leaves the dialog open for another try, and Cancel
 * simply closes it.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Gtk;

public class RegisterDialog : Gtk.Dialog
{
	private Gtk.VBox vbox2;
	private Gtk.Alignment alignment4;
	private Gtk.HBox hbox1;
	private Gtk.Alignment alignment3;
	private Gtk.Fixed fixed1;
	private Gtk.Label label1;
	private Gtk.Label label2;
	private Gtk.Label label3;
	private Gtk.Entry entry1;
	private Gtk.Entry entry2;
	private Gtk.Alignment alignment2;
	private Gtk.Alignment alignment1;
	private Gtk.Button buttonRegister;
	private Gtk.Button buttonCancel;

	/// <summary>
	/// Lowercase hex string from the latest ComputeExpectedLicense call; empty until then, and
	/// compared only right after being recomputed.
	/// </summary>
	private string expectedLicense = "";

	public RegisterDialog ()
	{
		this.Build ();
	}

	/// <summary>
	/// Encrypts the trimmed entry1 text with TripleDES in CBC mode using fixed ASCII key and IV
	/// bytes, then stores the hex of the ciphertext in expectedLicense. Zero padding extends the
	/// input to a multiple of the 8-byte block, so a 10-character email gives 16 bytes and a
	/// 32-character license.
	/// </summary>
	public void ComputeExpectedLicense() 
	{
		byte[] hash = Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_24_BYTES");
		byte[] iv = Encoding.ASCII.GetBytes("IV_PLACE");
		// Encoding.ASCII turns any non-ASCII character into '?', so an email containing one
		// encrypts the same as its '?' form.
		byte[] inputBytes = Encoding.ASCII.GetBytes(entry1.Text.Trim());
		byte[] outputBytes = new byte[0];
		TripleDES tripDes = TripleDES.Create();
		// TripleDES needs an 8-byte IV and a 16- or 24-byte key; the setters throw on other
		// lengths.
		tripDes.IV = iv;
		tripDes.Key = hash;
		tripDes.Mode = CipherMode.CBC;
		tripDes.Padding = PaddingMode.Zeros;
		ICryptoTransform transform = tripDes.CreateEncryptor();
		outputBytes = transform.TransformFinalBlock(inputBytes,0,inputBytes.Length);
		expectedLicense = ByteArrayToString(outputBytes);
	}
	/// <summary>
	/// Overwrites vlic.lh in the working directory with the untrimmed email, a newline and the
	/// untrimmed license, creating the file if it is absent; I/O errors propagate to the caller.
	/// </summary>
	void justwrite() {
	
		StreamWriter dd = new StreamWriter("vlic.lh");
		dd.Write(entry1.Text + Environment.NewLine + entry2.Text );
		dd.Close();
	}
	/// <summary>
	/// Writes each byte as two lowercase hex digits, padding single digits with a zero: 10 becomes
	/// "0a", 255 becomes "ff".
	/// </summary>
	static string ByteArrayToString(byte[] ba)
	{
		StringBuilder hex = new StringBuilder(ba.Length * 2);
		foreach (byte b in ba)
			hex.Append(b.ToString("x").PadLeft(2,'0'));
		
		return hex.ToString();
	}


	protected void OnButtonRegisterClicked (object sender, EventArgs e)
	{
		// Lengths are tested before trimming, so a field holding only spaces passes here and fails
		// later at the comparison instead.
		if(entry2.Text.Length == 0 || entry1.Text.Length == 0) 
		{
			MessageDialog md = new MessageDialog( null, 
				DialogFlags.Modal, 
				MessageType.Question,
				ButtonsType.Ok,
				"Registration failed, make sure you typed correct email and license code.", "VPNCheck Pro");
			md.Run ();
			md.Destroy();
		} else {
			ComputeExpectedLicense(); 
			// The comparison is exact and case-sensitive, so a license typed in uppercase hex does
			// not match the lowercase value ByteArrayToString produces.
			if(entry2.Text.Trim() == expectedLicense) 
			{
				// A write failure shows the exception text, but the success message and closing
				// still follow.
				try {
					justwrite();
				} catch (Exception error) {

					MessageDialog ffff = new MessageDialog( null, 
						DialogFlags.Modal, 
						MessageType.Question, 
						ButtonsType.Ok, 
						error.ToString(), "VPNCheck Pro" );
					ffff.Run ();
					ffff.Destroy();
				}
				MessageDialog fff = new MessageDialog( null, 
					DialogFlags.Modal, 
					MessageType.Question, 
					ButtonsType.Ok, 
					"VPNCheck Pro is now registered. Restart application for changes to take effect.", "VPNCheck Pro" );
				fff.Run ();
				fff.Destroy ();
				// The dialog is destroyed only on a successful match; both failure branches leave
				// it open.
				this.Destroy();
			} 
			else
			{
				// A mismatch shows the same message as empty fields, so the user cannot tell the
				// two cases apart.
				MessageDialog md = new MessageDialog( null, 
					DialogFlags.Modal, 
					MessageType.Question,
					ButtonsType.Ok,
					"Registration failed, make sure you typed correct email and license code.", "VPNCheck Pro");
				md.Run ();
				md.Destroy();
			}
		}
	}

	protected void OnButtonCancelClicked (object sender, EventArgs e)
	{
		this.Destroy ();
	}

	/// <summary>
	/// Builds a vertical box holding a fixed-position panel of three labels and two entries between
	/// stretchable spacer alignments, then adds OK and Cancel to the action area.
	/// </summary>
	protected virtual void Build ()
	{
		WidgetBuilder.MarkInitialized (this);
		this.Name = "DNS_static.Dialog1";
		this.Title = Mono.Unix.Catalog.GetString ("VPNCheck Pro");
		this.WindowPosition = Gtk.WindowPosition.CenterOnParent;
		Gtk.VBox dialogVBox = this.VBox;
		dialogVBox.Name = "dialog1_VBox";
		dialogVBox.BorderWidth = 2u;
		this.vbox2 = new Gtk.VBox ();
		this.vbox2.Name = "vbox2";
		this.vbox2.Spacing = 6;
		this.alignment4 = new Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
		this.alignment4.Name = "alignment4";
		this.vbox2.Add (this.alignment4);
		Gtk.Box.BoxChild alignment4Child = (Gtk.Box.BoxChild)this.vbox2 [this.alignment4];
		alignment4Child.Position = 0;
		this.hbox1 = new Gtk.HBox ();
		this.hbox1.Name = "hbox1";
		this.hbox1.Spacing = 6;
		this.alignment3 = new Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
		this.alignment3.Name = "alignment3";
		this.hbox1.Add (this.alignment3);
		Gtk.Box.BoxChild alignment3Child = (Gtk.Box.BoxChild)this.hbox1 [this.alignment3];
		alignment3Child.Position = 0;
		this.fixed1 = new Gtk.Fixed ();
		this.fixed1.Name = "fixed1";
		this.fixed1.HasWindow = false;
		this.label1 = new Gtk.Label ();
		this.label1.Name = "label1";
		this.label1.LabelProp = Mono.Unix.Catalog.GetString ("Registration:");
		this.fixed1.Add (this.label1);
		Gtk.Fixed.FixedChild label1Child = (Gtk.Fixed.FixedChild)this.fixed1 [this.label1];
		label1Child.X = 6;
		label1Child.Y = -3;
		this.label2 = new Gtk.Label ();
		this.label2.Name = "label2";
		this.label2.LabelProp = Mono.Unix.Catalog.GetString ("Email address:");
		this.fixed1.Add (this.label2);
		Gtk.Fixed.FixedChild label2Child = (Gtk.Fixed.FixedChild)this.fixed1 [this.label2];
		label2Child.X = 8;
		label2Child.Y = 25;
		this.label3 = new Gtk.Label ();
		this.label3.Name = "label3";
		this.label3.LabelProp = Mono.Unix.Catalog.GetString ("License number:");
		this.fixed1.Add (this.label3);
		Gtk.Fixed.FixedChild label3Child = (Gtk.Fixed.FixedChild)this.fixed1 [this.label3];
		label3Child.X = 7;
		label3Child.Y = 91;
		this.entry1 = new Gtk.Entry ();
		this.entry1.CanFocus = true;
		this.entry1.Name = "entry1";
		this.entry1.IsEditable = true;
		this.entry1.InvisibleChar = '●';
		this.fixed1.Add (this.entry1);
		Gtk.Fixed.FixedChild entry1Child = (Gtk.Fixed.FixedChild)this.fixed1 [this.entry1];
		entry1Child.X = 5;
		entry1Child.Y = 44;
		this.entry2 = new Gtk.Entry ();
		this.entry2.WidthRequest = 336;
		this.entry2.CanFocus = true;
		this.entry2.Name = "entry2";
		this.entry2.IsEditable = true;
		this.entry2.InvisibleChar = '●';
		this.fixed1.Add (this.entry2);
		Gtk.Fixed.FixedChild entry2Child = (Gtk.Fixed.FixedChild)this.fixed1 [this.entry2];
		entry2Child.X = 5;
		entry2Child.Y = 111;
		this.hbox1.Add (this.fixed1);
		Gtk.Box.BoxChild fixed1Child = (Gtk.Box.BoxChild)this.hbox1 [this.fixed1];
		fixed1Child.Position = 1;
		fixed1Child.Expand = false;
		fixed1Child.Fill = false;
		this.alignment2 = new Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
		this.alignment2.Name = "alignment2";
		this.hbox1.Add (this.alignment2);
		Gtk.Box.BoxChild alignment2Child = (Gtk.Box.BoxChild)this.hbox1 [this.alignment2];
		alignment2Child.Position = 2;
		this.vbox2.Add (this.hbox1);
		Gtk.Box.BoxChild hbox1Child = (Gtk.Box.BoxChild)this.vbox2 [this.hbox1];
		hbox1Child.Position = 1;
		hbox1Child.Expand = false;
		hbox1Child.Fill = false;
		this.alignment1 = new Gtk.Alignment (0.5F, 0.5F, 1F, 1F);
		this.alignment1.Name = "alignment1";
		this.vbox2.Add (this.alignment1);
		Gtk.Box.BoxChild alignment1Child = (Gtk.Box.BoxChild)this.vbox2 [this.alignment1];
		alignment1Child.Position = 2;
		dialogVBox.Add (this.vbox2);
		Gtk.Box.BoxChild vbox2Child = (Gtk.Box.BoxChild)dialogVBox [this.vbox2];
		vbox2Child.Position = 0;
		Gtk.HButtonBox actionArea = this.ActionArea;
		actionArea.Name = "dialog1_ActionArea";
		actionArea.Spacing = 10;
		actionArea.BorderWidth = 5u;
		actionArea.LayoutStyle = Gtk.ButtonBoxStyle.End;
		this.buttonRegister = new Gtk.Button ();
		this.buttonRegister.CanDefault = true;
		this.buttonRegister.CanFocus = true;
		this.buttonRegister.Name = "buttonRegister";
		this.buttonRegister.UseStock = true;
		this.buttonRegister.UseUnderline = true;
		this.buttonRegister.Label = "gtk-ok";
		// The OK button also emits ResponseType.Ok, but the license check runs from its Clicked
		// handler attached below.
		this.AddActionWidget (this.buttonRegister, Gtk.ResponseType.Ok);
		Gtk.ButtonBox.ButtonBoxChild buttonRegisterChild = (Gtk.ButtonBox.ButtonBoxChild)actionArea [this.buttonRegister];
		buttonRegisterChild.Expand = false;
		buttonRegisterChild.Fill = false;
		this.buttonCancel = new Gtk.Button ();
		this.buttonCancel.CanDefault = true;
		this.buttonCancel.CanFocus = true;
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.UseStock = true;
		this.buttonCancel.UseUnderline = true;
		this.buttonCancel.Label = "gtk-cancel";
		this.AddActionWidget (this.buttonCancel, Gtk.ResponseType.Cancel);
		Gtk.ButtonBox.ButtonBoxChild buttonCancelChild = (Gtk.ButtonBox.ButtonBoxChild)actionArea [this.buttonCancel];
		buttonCancelChild.Position = 1;
		buttonCancelChild.Expand = false;
		buttonCancelChild.Fill = false;
		// ShowAll on the content makes every child visible before the dialog itself is shown.
		if (this.Child != null) {
			this.Child.ShowAll ();
		}
		this.DefaultWidth = 414;
		this.DefaultHeight = 300;
		this.Show ();
		// Handlers are attached last, after the widgets they refer to exist.
		this.buttonRegister.Clicked += new System.EventHandler (this.OnButtonRegisterClicked);
		this.buttonCancel.Clicked += new System.EventHandler (this.OnButtonCancelClicked);
	}
}
