/*
 * Column layout of a printed table: each column's width is measured from a sample text in the
 * table's line font. Tab holds the widths by column index; GetTabSize(n) is where column n ends,
 * the sum of the widths of columns 0 to n (a column never set is 0 wide).
 */
using System.Drawing;
using Dradevik.Tplus.Printing;

namespace TachoPlus.Personal
{
    public class IllustrateTabs
    {
        private int[] _tab = new int[0];

        public IllustrateTabs(Font fontForLine)
        {
            FontForLine = fontForLine;
        }

        /// <summary>The font the table's lines are drawn and measured in.</summary>
        public Font FontForLine { get; private set; }

        /// <summary>Column widths by column index, in whole units (a header keeps its left edge as an integer).</summary>
        public int[] Tab
        {
            get { return _tab; }
        }

        /// <summary>
        /// Sets the width of column index to that of sample drawn in FontForLine on graphics.
        /// </summary>
        public void SetTabSize(int index, string sample, PGraphics graphics)
        {
            if (index >= _tab.Length)
                System.Array.Resize(ref _tab, index + 1);
            _tab[index] = (int)graphics.MeasureString(sample, FontForLine).Width;
        }

        /// <summary>
        /// The right edge of column index, measured from the table's left edge.
        /// </summary>
        public int GetTabSize(int index)
        {
            int sum = 0;
            for (int i = 0; i <= index && i < _tab.Length; i++)
                sum += _tab[i];
            return sum;
        }
    }
}
