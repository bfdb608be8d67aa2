/*
 * The two callbacks the printer adapters work with. An Illustrator draws one page onto the given
 * graphics and returns true while more pages follow; the adapter passes itself as sender, so the
 * callback can tell printing from painting on screen. A PlaceholderReplacer turns the
 * placeholders of a header or footer text ([title], [datetime], [page], ...) into their values.
 */
namespace Dradevik.Tplus.Printing
{
    public delegate bool Illustrator(PGraphics graph, object sender);

    public delegate string PlaceholderReplacer(string text);
}
