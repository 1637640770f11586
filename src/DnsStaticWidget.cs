/*
 * Is a bin widget that attaches an AccelBinder, so it takes its child's size, and then hides
 * itself.
 */
using Gtk;

[System.ComponentModel.ToolboxItem(true)]
public class DnsStaticWidget : Gtk.Bin
{
	public DnsStaticWidget()
	{
		this.Build();
	}

	protected virtual void Build()
	{
		global::WidgetBuilder.MarkInitialized(this);
		global::AccelBinder.Attach(this);
		this.Name = "DNS_static.Widget";
		if ((this.Child != null)) {
			this.Child.ShowAll();
		}
		this.Hide();
	}
}
