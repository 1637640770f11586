/*
 * Sets a static flag the first time any widget is built.
 */
using Gtk;

internal class WidgetBuilder
{
    private static bool initialized;

    internal static void MarkInitialized(Widget widget)
    {
        if (!initialized)
        {
            initialized = true;
        }
    }
}
