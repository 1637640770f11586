using Gtk;

internal class WidgetBuilder
{
    private static bool initialized;

    internal static void MarkInitialized(Widget iconRenderer)
    {
        if (!initialized)
        {
            initialized = true;
        }
    }
}
