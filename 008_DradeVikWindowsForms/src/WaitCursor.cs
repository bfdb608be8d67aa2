using System;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
    /// <summary>The wait cursor while the using block runs; the cursor before it again at its end.</summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
