/*
 * Wraps a PdfSharp XGraphics so that PGraphics calls from the printing code draw into PDF,
 * converting GDI+ fonts, brushes, string formats, images and enums to their PdfSharp forms on each
 * call. Rectangle-bound text goes through a lazily built XTextFormatter, while single-line and
 * vertical text go straight to XGraphics. Measured sizes come from XGraphics.MeasureString padded
 * by one unit and, when a width limit applies, stretched by an estimated line count. Font sizes
 * are rescaled through PointToEm, and the font switches to Arial with Unicode encoding when the
 * drawn text holds characters above 255. Hatched fills are emulated with a background rectangle
 * and clipped diagonal lines, and charts are rendered at double size to EMF and placed as an
 * image.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using PdfSharp.Drawing;

namespace Dradevik.Tplus.Printing
{
    ///<summary>Implementacja PGraphics przy użyciu biblioteki PdfSharp</summary>
    public sealed class SharpPGraphics : PGraphics
    {
        /// <summary>
        /// Target of every drawing call; each conversion below ends in a call on this object.
        /// </summary>
        private readonly PdfSharp.Drawing.XGraphics _x;
        /// <summary>
        /// State pushed by Save() in the constructor, before the caller applies any transform.
        /// </summary>
        private readonly PdfSharp.Drawing.XGraphicsState _initialState;
        private bool _cyrillicFont;
        ///<summary>Utwórz obiekt SharpPGraphics z PdfSharp.Drawing.XGraphics</summary>
        public SharpPGraphics(PdfSharp.Drawing.XGraphics xgraphics, bool cyrillicFont = false)
        {
            // A null target fails here at construction rather than at the first drawing call.
            if (xgraphics == null) throw new ArgumentNullException();
            _cyrillicFont = cyrillicFont;
            _x = xgraphics;
            _initialState = _x.Save();
        }

        /// <summary>
        /// Each conversion builds a fresh wrapper with cyrillicFont false, which again calls Save
        /// on the target.
        /// </summary>
        public static implicit operator SharpPGraphics(PdfSharp.Drawing.XGraphics xg)
        {
            return new SharpPGraphics(xg, false);
        }
        ///<summary>Pozwól bezproblemowo używać obiektu SharpPGraphics jako PdfSharp.Drawing.XGraphics.</summary>
        public static implicit operator PdfSharp.Drawing.XGraphics(SharpPGraphics g)
        {
            return g._x;
        }

        private PdfSharp.Drawing.Layout.XTextFormatter _xtf;
        private const float ShiftRate = 5f;
        /// <summary>
        /// Built on first use and then reused by every rectangle-based DrawString, so it stays
        /// bound to the same XGraphics.
        /// </summary>
        private PdfSharp.Drawing.Layout.XTextFormatter Xtf { get { return _xtf ?? (_xtf = new PdfSharp.Drawing.Layout.XTextFormatter(_x)); } }

        /// <summary>
        /// The GDI+ Graphics behind the XGraphics; it can be null, which the DPI and clip getters
        /// below test before using it.
        /// </summary>
        protected override System.Drawing.Graphics ToGrafics()
        {
            return _x.Graphics();
        }

        /// <summary>Rozdzielczość w osi x w DPI</summary>
        /// <returns>Jeżeli mamy Graphics, to zwracany jest Graphivs.DpiX, w innym przypadku wartość bazowa</returns>
        public override float DpiX { get { if (_x.Graphics() != null) return _x.Graphics().DpiX; return base.DpiX; } }
        /// <returns>Jeżeli mamy Graphics, to zwracany jest Graphivs.DpiY, w innym przypadku wartość bazowa</returns>
        public override float DpiY { get { if (_x.Graphics() != null) return _x.Graphics().DpiY; return base.DpiY; } }
        /// <remarks>Ustawienia clip nie są obsługiwane w implementacji.</remarks>
        public override Region Clip { set { } }
        /// <returns>Jeżeli mamy Graphics, to zwracany jest Graphivs.ClipBounds, w innym przypadku PdfPage.CropBox</returns>
        public override RectangleF ClipBounds { get { if (_x.Graphics() != null) return _x.Graphics().ClipBounds; return _x.PdfPage.CropBox.ToXRect().ToRectangleF(); } }
        ///<returns>Jeżeli mamy Graphics, to zwracany jest Graphivs.VisibleClipBounds, w innym przypadku PdfPage.BleedBox</returns>
        public override RectangleF VisibleClipBounds { get { if (_x.Graphics() != null) return _x.Graphics().VisibleClipBounds; return _x.PdfPage.BleedBox.ToXRect().ToRectangleF(); } }

        /// <summary>Zwolnienie zasobów owiązanych z obiektem XGraphics</summary>
        public void Dispose()
        {
            // The XGraphics is disposed before the base cleanup, so no drawing through this
            // wrapper may follow.
            _x.Dispose();
            base.Dispose();
        }

        public override void ScaleTransform(float x, float y)
        {
            _x.ScaleTransform(x, y);
        }
        ///<returns>PdfSharp.Drawing.XGraphics.MeasureString</returns>
        public override SizeF MeasureString(string text, Font font)
        {
            // The font is converted without the text, so measuring always uses the font's own
            // family with WinAnsi encoding, never the Arial font DrawString may pick.
            var sizeD = _x.MeasureString(text, ToEmSize(font));
            // One unit is added to each side, e.g. a measured 40.3 × 11.5 becomes 41.3 × 12.5.
            return new SizeF((float)sizeD.Width + 1, (float)sizeD.Height + 1);
        }
        ///<returns>PdfSharp.Drawing.XGraphics.MeasureString z uwzględnieniem wpływu szerokości</returns>
        public override SizeF MeasureString(string text, Font font, SizeF size, StringFormat format)
        {
            return Wrap(_x.MeasureString(text, ToEmSize(font), ToX(format)), size);
        }
        ///<returns>PdfSharp.Drawing.XGraphics.MeasureString z uwzględnieniem wpływu szerokości</returns>
        public override SizeF MeasureString(string text, Font font, SizeF maxSize)
        {
            return Wrap(_x.MeasureString(text, ToEmSize(font)), maxSize);
        }
        ///<returns>PdfSharp.Drawing.XGraphics.MeasureString z uwzględnieniem wpływu szerokości</returns>
        public override SizeF MeasureString(string text, Font font, int width)
        {
            // The height limit is float.MaxValue, so only the width can change the result and the
            // height is never capped.
            return Wrap(_x.MeasureString(text, ToEmSize(font)), new SizeF(width, float.MaxValue));
        }
        ///<returns>PdfSharp.Drawing.XGraphics.MeasureString z uwzględnieniem wpływu szerokości</returns>
        public override SizeF MeasureString(string text, Font font, int width, StringFormat format)
        {
            return Wrap(_x.MeasureString(text, ToEmSize(font), ToX(format)), new SizeF(width, float.MaxValue));
        }

        /// <summary>
        /// Pads the size by one unit and, if the unpadded width exceeds a positive limit, estimates
        /// lines as 2 plus the whole number of times the limit fits the padded width, multiplies
        /// the height by it, sets the width to the limit and caps the height. Example: 250 × 12
        /// with limit 100 × 30 pads to 251 × 13, gives 2 + 2 = 4 lines, height 52 capped to 30,
        /// width 100. A zero or negative limit width leaves the padded size as it is.
        /// </summary>
        private SizeF Wrap(PdfSharp.Drawing.XSize size, SizeF maxSize)
        {
            SizeF sizeF = new SizeF((float)size.Width + 1, (float)size.Height + 1);
            if (maxSize.Width > 0 && size.Width > maxSize.Width)
            {
                int chars = 2 + (int)(sizeF.Width / maxSize.Width);
                sizeF.Height *= chars;
                sizeF.Width = maxSize.Width;

                if (sizeF.Height > maxSize.Height)
                    sizeF.Height = maxSize.Height;
            }
            return sizeF;
        }

        ///<returns>PdfSharp.Drawing.XGraphics.DrawRectangle(ToX(brush), x, y, width, height)</returns>
        public override void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            // Hatch brushes are drawn by hand: the background colour fills the area, then 0.5-wide
            // lines in the foreground colour are laid every 8 units; any style other than the two
            // diagonals gets only the background.
            if (brush is HatchBrush)
            {
                HatchBrush hatch = (HatchBrush)brush;
                SolidBrush background = new SolidBrush(hatch.BackgroundColor);
                // The fill is one unit shorter than asked, matching the bottom end of the hatch
                // lines at y + height − 1.
                _x.DrawRectangle(background, x, y, width, height - 1);
                XPen pen = new XPen(hatch.ForegroundColor.ToXColor(), 0.5);
                int step = 8;
                switch (hatch.HatchStyle)
                {
                    case HatchStyle.ForwardDiagonal:
                        // Line i runs from top x + i·8 − height down-right to bottom x + i·8 (x1
                        // simplifies to that), and the loop stops once the top start reaches the
                        // right edge. Example: x = 0, width 20, height 10 draws i = 1..3, since
                        // 4·8 − 10 = 22 is not below 20.
                        for (int i = 1; i * step - height < width; i++)
                        {
                            double x1 = x - height + (i * step + height);
                            double x2 = x - height + (i * step);
                            double y1 = y;
                            double y2 = y + height - 1;
                            // A start left of the area slides along the line, moving right and
                            // down by the overshoot, e.g. x2 = −2 becomes 0 with y1 = 2.
                            if (x2 < x)
                            {
                                double y2change = (x - x2);
                                x2 += y2change;
                                y1 += y2change;
                            }
                            // An end past the right edge is pulled back left and up by the
                            // overshoot, keeping the line inside the rectangle.
                            if (x1 > (x + width))
                            {
                                double y2change = x1 - (x + width);
                                x1 -= y2change;
                                y2 -= y2change;
                            }
                            _x.DrawLine(pen, x2, y1, x1, y2);
                        }
                        break;
                    case HatchStyle.BackwardDiagonal:
                        // Mirror of the forward case: line i runs from top x + i·8 down-left to
                        // bottom x + i·8 − height, with the same loop bound.
                        for (int i = 1; i * step - height < width; i++)
                        {
                            double x1 = x + (i * step);
                            double x2 = x + (i * step - height);
                            double y1 = y;
                            double y2 = y + height - 1;
                            // A top end past the right edge moves left and down by the overshoot.
                            if (x1 > (x + width))
                            {
                                double y1change = x1 - (x + width);
                                x1 -= y1change;
                                y1 += y1change;
                            }
                            // A bottom end left of the area moves right and up by the overshoot.
                            if (x2 < x)
                            {
                                double x2change = x - x2;
                                x2 += x2change;
                                y2 -= x2change;
                            }

                            _x.DrawLine(pen, x1, y1, x2, y2);
                        }
                        break;
                }
            }
            else
                _x.DrawRectangle(ToX(brush), x, y, width, height);
        }

        ///<returns>PdfSharp.Drawing.XGraphics.DrawRectangle(ToX(brush), x, y, width, height)</returns>
        public override void FillRectangle(Brush brush, RectangleF r)
        {
            // Same as the float overload, so a hatch brush gets the hand-drawn pattern.
            FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
        }

        ///<returns>PdfSharp.Drawing.XGraphics.DrawRectangle(pen, x, y, width, height)</returns>
        public override void DrawRectangle(Pen pen, RectangleF r)
        {
            _x.DrawRectangle(pen, r);
        }

        ///<returns>PdfSharp.Drawing.XGraphics.DrawRectangle(pen, x, y, x2, y2)</returns>
        public override void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            _x.DrawRectangle(pen, x, y, width, height);
        }
        /// <summary>Narysuj obraz</summary>
        public override void DrawImage(Image image, float x, float y)
        {
            _x.DrawImage(ToX(image), x, y);
        }
        /// <summary>Narysuj obraz na wybranym obszarze. Obraz jest skalowany</summary>
        public override void DrawImage(Image image, float x, float y, float width, float height)
        {
            _x.DrawImage(ToX(image), x, y, width, height);
        }
        /// <summary>Narysuj obraz na wybranym obszarze. Obraz jest skalowany</summary>
        public override void DrawImage(Image image, RectangleF rectangle)
        {
            _x.DrawImage(ToX(image), rectangle);
        }
        ///<returns>(nie obsługiwane) DrawImage(image, new RectangleF(destRect.x, destRect.y, destRect.width, destRect.height), (PdfSharp.Drawing.XRect)new RectangleF(srcX, srcY, srcWidth, srcHeight), ToX(srcUnit))</returns>
        public override void DrawImage(Image image, Rectangle destRect, float srcX, float srcY, float srcWidth, float srcHeight, GraphicsUnit srcUnit, ImageAttributes imgAtrib)
        {
            // The integer destination rectangle widens to RectangleF, and the source coordinates
            // are packed into one rectangle.
            DrawImage(image, destRect, new RectangleF(srcX, srcY, srcWidth, srcHeight), srcUnit, imgAtrib);
        }
        ///<returns>(nie obsługiwane) PdfSharp.Drawing.XGraphics.DrawImage(ToX(image), destRect, (PdfSharp.Drawing.XRect)srcRect, ToX(srcUnit))</returns>
        private void DrawImage(Image image, RectangleF destRect, RectangleF srcRect, GraphicsUnit srcUnit, ImageAttributes imgAtrib)
        {
            _x.DrawImage(ToX(image), destRect, srcRect, EnumFromTo<GraphicsUnit, PdfSharp.Drawing.XGraphicsUnit>(srcUnit));
        }

        private PdfSharp.Drawing.XImage ToX(System.Drawing.Image image)
        {
            // A new XImage is created from the GDI+ image on every draw call.
            return image.ToXImage();
        }


        /// <summary>
        /// Factor applied to every converted font size; at the default of 1, a 10-point font stays
        /// 10.
        /// </summary>
        private float _pointToEm = 1.0f;
        /// <summary>pt to em</summary>
        public float PointToEm
        {
            get { return _pointToEm; }
            set { _pointToEm = value; }
        }

        ///<returns>(nie obsługiwane) konwersja do PdfSharp.Drawing.XFont</returns>
        private PdfSharp.Drawing.XFont ToEmSize(System.Drawing.Font font, string text = null)
        {
            // Both factors scale with PointToEm: Millimeter uses the first, and Display, Pixel,
            // Inch and Document use the second.
            float pointToEm = PointToEm * 72f / 25.4f;
            float inchToEm = PointToEm * 72f;

            float size = 1;
            switch (font.Unit)
            {
                case System.Drawing.GraphicsUnit.World:
                    // World-unit fonts skip rescaling and the Unicode check and are converted as
                    // they are.
                    return font.ToXFont(PdfSharp.Drawing.XPdfFontOptions.WinAnsiDefault);
                case System.Drawing.GraphicsUnit.Display:
                    size = font.Size / 100f * inchToEm;
                    break;
                case System.Drawing.GraphicsUnit.Pixel:
                    size = font.Size / DpiX * inchToEm;
                    break;
                case System.Drawing.GraphicsUnit.Point:
                    // Point sizes take only PointToEm: 10 pt gives 10 at the default factor, while
                    // 10 in Millimeter gives 10 × 72 / 25.4 ≈ 28.35.
                    size = font.Size * PointToEm;
                    break;
                case System.Drawing.GraphicsUnit.Inch:
                    size = font.Size * inchToEm;
                    break;
                case System.Drawing.GraphicsUnit.Document:
                    size = font.Size / 300.0f * inchToEm;
                    break;
                case System.Drawing.GraphicsUnit.Millimeter:
                    size = font.Size * pointToEm;
                    break;
                default:
                    // Any other unit throws.
                    throw new ArgumentOutOfRangeException();
            }

            bool cyrillicFont = false;
            if (text != null)
            {
                // Any character above 255 selects the Unicode path; with no text, as in
                // MeasureString, WinAnsi is always used.
                cyrillicFont = text.Any(x => x > 255);
            }
            if (cyrillicFont)
            {
                // Such text is drawn in Arial whatever family was asked for, keeping size and
                // style, in World units, Unicode-encoded and not embedded.
                font = new System.Drawing.Font("Arial", size, font.Style, GraphicsUnit.World);
                return font.ToXFont(new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode, PdfSharp.Pdf.PdfFontEmbedding.None));
            }
            // Otherwise the original family is rebuilt at the converted size in World units, with
            // WinAnsi encoding and no embedding.
            font = new System.Drawing.Font(font.FontFamily, size, font.Style, GraphicsUnit.World);
            return font.ToXFont(new PdfSharp.Drawing.XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.WinAnsi, PdfSharp.Pdf.PdfFontEmbedding.None));

        }
        ///<returns>(nie obsługiwane) konwersja do PdfSharp.Drawing.XBrush</returns>
        private PdfSharp.Drawing.XBrush ToX(Brush b)
        {
            // Relies on PdfSharp's conversion from a GDI+ Brush to XBrush.
            return b.ToXBrush();
        }
        ///<returns>(nie obsługiwane) konwersja do PdfSharp.Drawing.XStringFormat</returns>
        private PdfSharp.Drawing.XStringFormat ToX(StringFormat f)
        {
            // Only these two properties are carried over (the core PdfSharp build has no
            // FormatFlags); other StringFormat settings are dropped.
            return new PdfSharp.Drawing.XStringFormat
            {
                Alignment = EnumFromTo<StringAlignment, PdfSharp.Drawing.XStringAlignment>(f.Alignment),
                LineAlignment = EnumFromTo<StringAlignment, PdfSharp.Drawing.XLineAlignment>(f.LineAlignment)
            };
        }

        /// <summary>
        /// Converts between enums through the value's name: ToString gives the name, Enum.Parse
        /// reads it back with the source type TF, and the boxed result is cast to TT.
        /// </summary>
        private TT EnumFromTo<TF, TT>(TF a)
        {
            return (TT)Enum.Parse(typeof(TF), a.ToString());
        }

        ///<summary>Wypisz tekst</summary>
        public override void DrawString(string text, Font font, Brush brush, RectangleF rectangle)
        {
            // Always top-left aligned inside the rectangle, with the formatter breaking lines to
            // fit its width.
            Xtf.DrawString(text, ToEmSize(font, text), ToX(brush), rectangle, PdfSharp.Drawing.XStringFormats.TopLeft);
        }
        ///<summary>Wypisz tekst</summary>
        public override void DrawString(string text, Font font, Brush brush, RectangleF rectangle, StringFormat format)
        {
            // Right alignment moves the rectangle so the single-line measured width ends at its
            // right edge, then draws top-left; the rest of format is not applied in this case.
            if (format.Alignment == StringAlignment.Far)
            {
                rectangle.X = (rectangle.Right - MeasureString(text, font).Width);
                DrawString(text, font, brush, rectangle);
                return;
            }
            var xFormat = ToX(format);
            if (format.Alignment == StringAlignment.Center)
            {
                // Centring offsets X by half the free width and then draws left-aligned; this sets
                // Alignment on the converted format only, not on the caller's StringFormat.
                // Example: X = 10, width 100 and text 40 wide give X = 40.
                xFormat.Alignment = PdfSharp.Drawing.XStringAlignment.Near;
                rectangle.X = (rectangle.X + (rectangle.Width - MeasureString(text, font).Width) / 2);
            }
            Xtf.DrawString(text, ToEmSize(font, text), ToX(brush), rectangle, xFormat);
        }
        ///<summary>Wypisz tekst</summary>
        public override void DrawString(string text, Font font, Brush brush, float x, float y)
        {
            // The rectangle is effectively unbounded, so the formatter has no width to wrap
            // within.
            DrawString(text, font, brush, new RectangleF(x, y, float.MaxValue, float.MaxValue));
        }
        ///<summary>Wypisz tekst dopasowany do całej linii</summary>
        public void DrawStringLine(string text, Font font, Brush brush, float x, float y)
        {
            // Goes straight to XGraphics with an empty rectangle and the default format, bypassing
            // the formatter, so the text stays on one line from the given point.
            _x.DrawString(text, ToEmSize(font, text), ToX(brush), new PdfSharp.Drawing.XRect(x, y, 0, 0), PdfSharp.Drawing.XStringFormats.Default);
        }

        ///<summary>Wypisz tekst</summary>
        public override void DrawString(string text, Font font, Brush brush, PointF point)
        {
            DrawString(text, font, brush, new RectangleF(point.X, point.Y, float.MaxValue, float.MaxValue));
        }

        /// <summary>Wypisz wertykalny tekst</summary>
        public override void DrawVerticalString(string text, Font font, Brush brush, RectangleF rectangle, StringFormat format = null)
        {
            // The state is restored in finally, so the translation and rotation never carry over
            // into later drawing.
            XGraphicsState state = _x.Save();
            try
            {
                // After the origin moves to (X, Y + Width) and turns −90°, text runs upward:
                // rectangle.Width becomes its length up to Y, and rectangle.Height its extent to
                // the right of X.
                _x.TranslateTransform(rectangle.X, rectangle.Y + rectangle.Width);
                _x.RotateTransform(-90);
                // Format is copied, so centring the lines leaves the caller's object unchanged.
                if (format != null)
                    _x.DrawString(text, ToEmSize(font, text), ToX(brush), new PdfSharp.Drawing.XRect(0, 0, rectangle.Width, rectangle.Height),
                        ToX(new StringFormat(format) { LineAlignment = StringAlignment.Center }));
                else
                    _x.DrawString(text, ToEmSize(font, text), ToX(brush), new PdfSharp.Drawing.XRect(0, 0, rectangle.Width, rectangle.Height),
                        ToX(new StringFormat() { LineAlignment = StringAlignment.Center }));
            }
            catch (Exception)
            {
            }
            finally
            {
                _x.Restore(state);
            }
        }

        ///<returns>PdfSharp.Drawing.XGraphics.DrawLine(pen, x1, y1, x2, y2)</returns>
        public override void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            _x.DrawLine(pen, x1, y1, x2, y2);
        }
        ///<returns>PdfSharp.Drawing.XGraphics.FillEllipse(brush, x, y, width, height)</returns>
        public override void FillEllipse(Brush brush, float x, float y, float width, float height)
        {
            _x.DrawEllipse(ToX(brush), x, y, width, height);
        }
        ///<returns>PdfSharp.Drawing.XGraphics.DrawArc(pen, x, y, width, height, startAngle, sweeplAngle)</returns>
        public override void DrawArc(Pen pen, float x, float y, float width, float height, float startAngle, float sweeplAngle)
        {
            _x.DrawArc(pen, x, y, width, height, startAngle, sweeplAngle);
        }

        ///<returns>PdfSharp.Drawing.XGraphics.Clear(color)</returns>
        public override void Clear(Color color)
        {
            _x.Clear(color);
        }
        public override void TranslateTransform(float dx, float dy)
        {
            _x.TranslateTransform(dx, dy);
        }

        public override void PrintPaint(System.Windows.Forms.DataVisualization.Charting.Chart chart, System.Drawing.Rectangle position)
        {
            // The original size is kept so the chart can be put back after rendering.
            var size = chart.Size;
            // The chart is rendered at twice the target size and drawn scaled down into position;
            // axis title fonts are doubled to keep their size relative to the chart.
            int scaleCoef = 2;
            chart.Size = new System.Drawing.Size(position.Width * scaleCoef, position.Height * scaleCoef);
            if (scaleCoef != 1)
                foreach (var chartArea in chart.ChartAreas.Cast<System.Windows.Forms.DataVisualization.Charting.ChartArea>())
                {
                    foreach (var axis in chartArea.Axes.Cast<System.Windows.Forms.DataVisualization.Charting.Axis>())
                    {
                        axis.TitleFont = new Font(axis.TitleFont.FontFamily.Name, axis.TitleFont.Size * scaleCoef, axis.TitleFont.Style, axis.TitleFont.Unit);
                        // Label autofit bounds scale with the chart so labels keep the same
                        // relative size.
                        axis.LabelAutoFitMaxFontSize = axis.LabelAutoFitMaxFontSize * scaleCoef;
                        axis.LabelAutoFitMinFontSize = axis.LabelAutoFitMinFontSize * scaleCoef;
                    }
                }

            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                // Saved as EMF into memory and rewound so that Bitmap reads from the start.
                chart.SaveImage(stream, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Emf);
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                Bitmap chartToImage = new Bitmap(stream);

                // Rectangle converts to RectangleF, so the scaling DrawImage overload is used.
                this.DrawImage(chartToImage, position);
                chartToImage.Dispose();
            }

            // Scaling is undone by dividing by the same factor; the integer autofit bounds were
            // doubled, so halving restores them exactly.
            if (scaleCoef != 1)
                foreach (var chartArea in chart.ChartAreas.Cast<System.Windows.Forms.DataVisualization.Charting.ChartArea>())
                {
                    foreach (var axis in chartArea.Axes.Cast<System.Windows.Forms.DataVisualization.Charting.Axis>())
                    {
                        axis.TitleFont = new Font(axis.TitleFont.FontFamily.Name, axis.TitleFont.Size / scaleCoef, axis.TitleFont.Style, axis.TitleFont.Unit);
                        axis.LabelAutoFitMaxFontSize = axis.LabelAutoFitMaxFontSize / scaleCoef;
                        axis.LabelAutoFitMinFontSize = axis.LabelAutoFitMinFontSize / scaleCoef;
                    }
                }
            chart.Size = size;
        }
    }
}
