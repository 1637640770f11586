/*
 * Makes a Bin take the size request and allocation of its single added child. When that child is
 * realized, it also adds a UIManager's accelerator group to the child's toplevel window.
 */
using System;
using Gtk;

internal class AccelBinder {
    private Widget child;
    private UIManager uiManager;
    public static AccelBinder Attach(Bin bin) {
        AccelBinder binder = new AccelBinder();
        bin.SizeRequested += new SizeRequestedHandler(binder.OnSizeRequested);
        bin.SizeAllocated += new SizeAllocatedHandler(binder.OnSizeAllocated);
        bin.Added += new AddedHandler(binder.OnAdded);
        return binder;
    }
    private void OnSizeRequested(object sender, Gtk.SizeRequestedArgs args) {
        if (child != null) {
            args.Requisition = child.SizeRequest();
        }
    }
    private void OnSizeAllocated(object sender, Gtk.SizeAllocatedArgs args) {
        if (child != null) {
            child.Allocation = args.Allocation;
        }
    }
    private void OnAdded(object sender, AddedArgs args) {
        // A later added widget replaces the earlier one. Until a widget is added, both size
        // handlers leave their arguments as they are.
        child = args.Widget;
    }
    public void BindUIManager(Gtk.UIManager uim) {
        uiManager = uim;
        // A child must already have been added, since its Realized event is subscribed here.
        child.Realized += new EventHandler(OnRealized);
    }
    private void OnRealized(object sender, EventArgs args) {
        if (uiManager != null) {
            Widget toplevel = child.Toplevel;
            if (toplevel != null && typeof(Gtk.Window).IsInstanceOfType(toplevel)) {
                ((Gtk.Window)toplevel).AddAccelGroup(uiManager.AccelGroup);
                // Cleared so that a later realize does not add the same group again. A toplevel
                // that is not a window leaves it set for the next realize.
                uiManager = null;
            }
        }
    }
}
