/*
 * Looks up action groups by type full name or by name; both return null.
 */
using System;

internal class ActionGroups {
    public static Gtk.ActionGroup GetActionGroup(Type type) {
        return GetActionGroup(type.FullName);
    }
    public static Gtk.ActionGroup GetActionGroup(string name) {
        return null;
    }
}
