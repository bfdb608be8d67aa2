/*
 * An internal PGraphics subclass with only an empty constructor.
 */
namespace Dradevik.Tplus.Printing
{
    internal class WPGraphics : PGraphics
    {
        public WPGraphics()
        {
        }
    }
}
