/*
 * Draws a scaled text table onto a Graphics surface. A subclass first registers columns with
 * InitCol, giving each a width in relative units. It then calls InitPage, which derives the pixel
 * scale from the total width, draws the bold headers and switches to a regular font. Each row then
 * takes a NextLine call, which moves down past the tallest cell of the previous row, paints the
 * row background and returns false once the row would pass maxY. DrawCol calls follow for each
 * cell of that row. Integer cells add to two running totals per column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DradeVik.Windows.Forms {
    public class ScaledList
    {
        /// <summary>
        /// Selects both formatting and alignment. Only leftAlignClipCenter is left-aligned, with
        /// path-style ellipsis trimming; every other mode is right-aligned.
        /// </summary>
        public enum Align
        {
            leftAlignClipCenter,
            rightAlign,
            minuteSpan,
            restrictedTime,
        }

        /// <summary>
        /// X and Width are in relative units, set by InitCol and multiplied by the page scale at
        /// draw time.
        /// </summary>
        private class Column {
            internal bool Enabled;
            internal string Header;
            internal Align Mode;
            internal int X;
            internal int Width;
            internal int tot1;
            internal int tot2;

            internal Column(bool visible, int x, int width, string header, Align mode)
            {
                Enabled = visible;
                X = x;
                Width = width;
                Header = header;
                Mode = mode;
                tot1 = 0;
                tot2 = 0;
            }

            internal int Draw(Graphics graph, int posX, int posY, float scale, Font font, Brush color, DateTime? val, int height)
            {
                // restrictedTime prints "-" for dates outside the accepted range; other modes
                // print val.Value as a short date.
                if (Mode == Align.restrictedTime)
                    return Draw(graph, posX, posY, scale, font, color, ToValidDate(val), height); 
                return Draw(graph, posX, posY, scale, font, color, val.Value.ToShortDateString(), height); 
            }
            internal int Draw(Graphics graph, int posX, int posY, float scale, Font font, Brush color, int? val, int height)
            {
                // A non-null value is added to both totals before the Enabled check in the string
                // overload, so disabled columns still accumulate.
                if (val != null)
                {
                    tot1 += (int)val;
                    tot2 += (int)val;
                    if (Mode == Align.minuteSpan)
                        return Draw(graph, posX, posY, scale, font, color, ToHm(val), height);
                    return Draw(graph, posX, posY, scale, font, color, val.ToString(), height);
                }
                return Draw(graph, posX, posY, scale, font, color, "-", height);
            }
            internal int Draw(Graphics graph, int posX, int posY, float scale, Font font, Brush color, string val, int height)
            {
				// A disabled column draws nothing and reports height 0, so it never sets the row
				// height.
				if (!Enabled) return 0;
                if (val==null) val = "-";
                // Pixel X is the scaled relative X plus the page offset. For example, X 200 at
                // scale 2 and posX 50 gives 450.
                RectangleF rect = new RectangleF(((scale * X) + posX), posY, (scale * Width), height);
                StringFormat stringFormat = new StringFormat();
                if (Mode == Align.leftAlignClipCenter)
                {
                    stringFormat.Trimming = StringTrimming.EllipsisPath;
                }
                else
                {
                    stringFormat.Alignment = StringAlignment.Far;
                }
                graph.DrawString(val, font, color, rect, stringFormat);
				// Measuring with the same size and format gives the height the wrapped text really
				// took; the caller uses it to size the row.
				int measured = (int)graph.MeasureString(val, font, rect.Size, stringFormat).Height;
				stringFormat.Dispose();
				return measured;
            }
			internal void TotAdd(int tot)
			{
				tot1 += tot;
				tot2 += tot;
			}
			internal void TotSet(int tot)
			{
				tot1 = tot;
				tot2 = tot;
			}
			/// <summary>
			/// Each total is cleared separately, so tot1 and tot2 can be reset at different
			/// intervals.
			/// </summary>
			internal int Tot1Clear()
			{
				int tot = tot1;
				tot1 = 0;
				return tot;
			}
			internal int Tot2Clear()
			{
				int tot = tot2;
				tot2 = 0;
				return tot;
			}
            private string ToValidDate(DateTime? dt)
            {
                // Both bounds are exclusive, so exactly 1990-01-01 prints "-".
                if (dt!=null)
                    if (dt > new DateTime(1990,1,1))
                        if (dt < new DateTime(2200, 1, 1))
                            return dt.Value.ToShortDateString();
                return "-";
            }
			private string ToHm(int? m) {
				// The sign is handled on its own because C# remainder keeps the dividend's sign.
				// For example, 125 gives "2:05" and -125 gives "-2:05".
				if (m != null)
					if ((int)m >= 0)
                        return string.Format("{0:0}:{1:00}", m / 60, m % 60);
					else
                		return string.Format("-{0:0}:{1:00}", -m / 60, -m % 60);
                return "-";
			}
        }


		protected int InitCol(bool enabled, string header, Align mode)
		{
			return InitCol(enabled, header, mode, _numberwidth);
		}
		protected int InitCol(bool enabled, string header, Align mode, int width)
		{
			// Disabled columns still get a slot, so DrawCol indexes keep matching call order, but
			// they do not advance the layout. For example, enabled widths 200 and 80 give X 0 and
			// 200, and the call returns 280.
			_row.Add(new Column(enabled, _widthRel, width, header, mode));
			if (enabled)
				_widthRel += width;
			return _widthRel;
		}
        protected void InitPage(Graphics graph, int posX, int posY, int width)
        {
            _graph = graph;
            _posY = posY;
            _posX = posX;
            _width = width;
            // Must follow every InitCol call. For example, a width of 560 over 280 units gives
            // scale 2.0 and a font size of 20, which is capped at _maxfont (11).
            _scale = width / (float)_widthRel;
            float siz = (_scale * 10);
            if (siz > _maxfont) siz = _maxfont;
            Font previous = _font;
            _font = new Font(previous.Name, siz, FontStyle.Bold);
            // Only a font that an earlier InitPage created is disposed here.
            if (previous == _ownedFont) previous.Dispose();
            _rowHeigh = (int)(_font.GetHeight()* _headerLines);
            _curHeight = 0;
            foreach (Column c in _row)
                _curHeight = Math.Max(_curHeight, c.Draw(_graph, _posX, _posY, _scale, _font, _color, c.Header, _rowHeigh)); 
            Font headerFont = _font;
            // The regular font is built from the bold header font before that font is disposed,
            // and is then recorded as owned.
            _font = new Font(headerFont, FontStyle.Regular);
            headerFont.Dispose();
            _ownedFont = _font;
            _rowHeigh = (int)(_font.GetHeight() * _rowLines);
            // Resets the stripe so every page's first data row gets the zebra fill.
            _bg = true; 
        }

		protected bool NextLine(int maxY)
		{
            // Moves down by the tallest cell of the previous row plus a 5-pixel gap.
            _posY += _curHeight + 5;
			_curHeight = 0;
            // Returns false without painting when a full row would pass maxY.
            if (_posY + _rowHeigh > maxY) return false; 
            if (_zebra != null && _bg)
                _graph.FillRectangle(_zebra,_posX,_posY, _width, _rowHeigh);
            else
                _graph.FillRectangle(Brushes.White,_posX, _posY, _width, _rowHeigh); 
            _bg = !_bg;
			return true;
		}

		protected void DrawCol(int index, DateTime? val)
		{
            // Keeps the tallest cell drawn so far in the row, which sets how far the next NextLine
            // moves.
            _curHeight = Math.Max(_curHeight, _row[index].Draw(_graph, _posX, _posY, _scale, _font, _color, val, _rowHeigh)); 
		}
		protected void DrawCol(int index, int? val)
		{
            _curHeight = Math.Max(_curHeight, _row[index].Draw(_graph, _posX, _posY, _scale, _font, _color, val, _rowHeigh)); 
		}
		protected void DrawCol(int index, string val)
		{
            _curHeight = Math.Max(_curHeight, _row[index].Draw(_graph, _posX, _posY, _scale, _font, _color, val, _rowHeigh)); 
		}

        /// <summary>
        /// Sum of the relative widths of the enabled columns; it is the divisor for _scale.
        /// </summary>
        private int _widthRel;
        private int _posX;
        private int _width;
        private int _rowHeigh;
        private int _curHeight;
        private Graphics _graph;
        private bool _firstrow;
        private float _scale = 1.0F;
        private bool _bg = true;
        private List<Column> _row = new List<Column>();
        private Font _ownedFont;

		/// <summary>
		/// tipografia usada al dibujar la linea completa
		/// </summary>
        protected Font _font = new Font("Arial", 10, FontStyle.Regular); 
		/// <summary>
		/// color de la tipografia de toda la linea
		/// </summary>
        protected Brush _color = new SolidBrush(System.Drawing.Color.Black);
		/// <summary>
		/// si no null, color de fondo para el efecto de lineas alternativas de colores
		/// </summary>
		protected Brush _zebra = new SolidBrush(Color.WhiteSmoke);
		/// <summary>
		/// ancho de la columna numerica, por defecto 80 
		/// </summary>
		protected int _numberwidth = 80;
		/// <summary>
		/// máximo tamaño de la fuente, por defecto 11
		/// </summary>
		protected int _maxfont = 11;
		/// <summary>
		/// numero de lienas que ocupa la cabecera, 1 por defecto
		/// </summary>
		protected int _headerLines = 1;
		/// <summary>
		/// numero de líneas que ocupa cada registro 1 por defecto
		/// </summary>
		protected int _rowLines = 1;
		/// <summary>
		/// Coordenada Y de la línea actual, se incrementa con la altura de cada línea dibujada.
		/// </summary>
        protected int _posY;   

    }

 
}
