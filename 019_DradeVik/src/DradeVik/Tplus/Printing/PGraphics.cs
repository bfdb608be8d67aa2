/*
 * Wraps an optional System.Drawing Graphics and passes each measuring, drawing, clipping and
 * transform call straight to it when one is present. Implicit conversions turn a Graphics into a
 * new wrapper and a wrapper back into its Graphics, and every such wrapper shares the same
 * instance, so a clip, transform or interpolation mode set through any of them stays on the
 * surface for later calls. Derived types start from the protected constructor with no surface and
 * override the virtual members they need; the base versions mostly throw. Dispose ends the wrapped
 * Graphics, so whoever disposes a wrapper ends the surface for all wrappers around it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms.DataVisualization.Charting;

namespace Dradevik.Tplus.Printing
{
    public class PGraphics : IDisposable
    {
        /// <summary>
        /// Leaves _g null, so a derived type built this way must override every member it uses: the
        /// base members throw, do nothing, or report 75 dpi.
        /// </summary>
        protected PGraphics()
        {
        }

        /// <summary>
        /// The one surface all members act on; readonly, so it is fixed when the wrapper is built,
        /// and null means no surface, which nearly every member checks first.
        /// </summary>
        private readonly Graphics _g;

        /// <summary>
        /// Reached only through the implicit conversion from Graphics; a null Graphics yields a
        /// wrapper with no surface, not a null wrapper.
        /// </summary>
        private PGraphics(Graphics ggraphics)
        {
            _g = ggraphics;
        }

        /// <summary>
        /// Each conversion builds a new wrapper around the same Graphics, so two conversions of one
        /// Graphics share its state and its disposal.
        /// </summary>
        public static implicit operator PGraphics(Graphics gg)
        {
            return new PGraphics(gg);
        }

        /// <summary>
        /// Goes through the virtual ToGrafics, so a derived type can supply its own Graphics; g is
        /// dereferenced, so converting a null wrapper throws NullReferenceException.
        /// </summary>
        public static implicit operator Graphics(PGraphics g)
        {
            return g.ToGrafics();
        }

        #region Properties

        /// <summary>
        /// Reports 75 instead of throwing when there is no surface, so code that scales by
        /// resolution still gets a number: one inch then comes out as 75 units.
        /// </summary>
        public virtual float DpiX
        {
            get
            {
                if (_g != null)
                {
                    return _g.DpiX;
                }
                return 75;
            }
        }
        public virtual float DpiY
        {
            get
            {
                if (_g != null)
                {
                    return _g.DpiY;
                }
                return 75;
            }
        }

        /// <summary>
        /// Reads and writes the clip of the shared surface; a clip set here limits all later
        /// drawing through any wrapper of the same Graphics until it is changed again.
        /// </summary>
        public virtual Region Clip
        {
            get
            {
                if (_g != null)
                {
                    return _g.Clip;
                }
                throw new InvalidOperationException("conversion to System.Drawing not supported");
            }
            set
            {
                if (_g != null)
                {
                    _g.Clip = value;
                    return;
                }
                throw new InvalidOperationException("conversion to System.Drawing not supported");
            }
        }

        /// <summary>
        /// Bounds of the current clip in world units, read from the wrapped surface.
        /// </summary>
        public virtual RectangleF ClipBounds
        {
            get
            {
                if (_g != null)
                {
                    return _g.ClipBounds;
                }
                throw new InvalidOperationException("conversion to System.Drawing not supported");
            }
        }

        /// <summary>
        /// Unlike ClipBounds, this is the clip cut down to the visible area of the surface.
        /// </summary>
        public virtual RectangleF VisibleClipBounds
        {
            get
            {
                if (_g != null)
                {
                    return _g.VisibleClipBounds;
                }
                throw new InvalidOperationException("conversion to System.Drawing not supported");
            }
        }

        #endregion

        /// <summary>
        /// Disposes the wrapped Graphics; other wrappers around the same Graphics are unusable
        /// afterwards. With no surface nothing is released.
        /// </summary>
        public virtual void Dispose()
        {
            if (_g != null)
            {
                _g.Dispose();
            }
        }

        /// <summary>
        /// Graphics applies each scale on top of the current world transform, so calls compound:
        /// scaling by 2 and then by 2 again draws at 4 times.
        /// </summary>
        public virtual void ScaleTransform(float x, float y)
        {
            if (_g != null)
            {
                _g.ScaleTransform(x, y);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// All MeasureString overloads pass the text, font and limits through unchanged; width or
        /// size bounds the layout and so decides where the text wraps and how tall the result is.
        /// </summary>
        public virtual SizeF MeasureString(string text, Font font)
        {
            if (_g != null)
            {
                return _g.MeasureString(text, font);
            }

            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual SizeF MeasureString(string text, Font font, int width)
        {
            if (_g != null)
            {
                return _g.MeasureString(text, font, width);
            }

            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual SizeF MeasureString(string text, Font font, int width, StringFormat format)
        {
            if (_g != null)
            {
                return _g.MeasureString(text, font, width, format);
            }

            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual SizeF MeasureString(string text, Font font, SizeF size)
        {
            if (_g != null)
            {
                return _g.MeasureString(text, font, size);
            }

            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual SizeF MeasureString(string text, Font font, SizeF size, StringFormat format)
        {
            if (_g != null)
            {
                return _g.MeasureString(text, font, size, format);
            }

            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            if (_g != null)
            {
                _g.FillRectangle(brush, x, y, width, height);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// The rectangle is unpacked into the float coordinate overload; the result equals calling
        /// the first FillRectangle with r's fields.
        /// </summary>
        public virtual void FillRectangle(Brush brush, RectangleF r)
        {
            if (_g != null)
            {
                _g.FillRectangle(brush, r.X, r.Y, r.Width, r.Height);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawRectangle(Pen pen, RectangleF r)
        {
            if (_g != null)
            {
                _g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawRectangle(Pen pen, float x, float y, float width, float height)
        {
            if (_g != null)
            {
                _g.DrawRectangle(pen, x, y, width, height);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// Unlike the drawing members, this does nothing rather than throw when there is no
        /// surface. The mode stays on the Graphics and governs every later scaled DrawImage.
        /// </summary>
        public virtual void ChangeInterpolation(System.Drawing.Drawing2D.InterpolationMode interpolationMode)
        {
            if (_g != null)
            {
                _g.InterpolationMode = interpolationMode;
            }
        }

        public virtual void DrawImage(Image image, float x, float y)
        {
            if (_g != null)
            {
                _g.DrawImage(image, x, y);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawImage(Image image, float x, float y, float width, float height)
        {
            if (_g != null)
            {
                _g.DrawImage(image, x, y, width, height);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }
        /// <summary>
        /// Without a surface this returns without drawing and without throwing. The image is scaled
        /// to fill the rectangle.
        /// </summary>
        public virtual void DrawImage(Image image, RectangleF rectangle)
        {
            if (_g != null)
            {
                _g.DrawImage(image, rectangle);
                return;
            }
        }
        /// <summary>
        /// srcX, srcY, srcWidth and srcHeight pick a part of the image in srcUnit. That part is
        /// scaled into destRect, with imgAtrib applied to its pixels on the way.
        /// </summary>
        public virtual void DrawImage(Image image, Rectangle destRect, float srcX, float srcY, float srcWidth, float srcHeight, GraphicsUnit srcUnit, ImageAttributes imgAtrib)
        {
            _g.DrawImage(image,
                                      destRect,
                                      srcX,
                                      srcY,
                                      srcWidth,
                                      srcHeight,
                                      srcUnit,
                                      imgAtrib);
        }

        public virtual void DrawString(string text, Font font, Brush brush, RectangleF rectangle)
        {
            if (_g != null)
            {
                _g.DrawString(text, font, brush, rectangle);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawString(string text, Font font, Brush brush, float x, float y)
        {
            if (_g != null)
            {
                _g.DrawString(text, font, brush, x, y);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawString(string text, Font font, Brush brush, RectangleF rectangle, StringFormat format)
        {
            if (_g != null)
            {
                _g.DrawString(text, font, brush, rectangle, format);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// Draws text turned a quarter turn so that it reads upward. The rectangle's Width sets the
        /// length of the vertical run and its Height sets the thickness across. For a rectangle at
        /// (10, 20) of width 100 and height 15, the origin moves to (10, 120) and the text runs up
        /// from y 120 to y 20 within x 10 to 25. A local point (u, v) lands at (X + v, Y + Width -
        /// u).
        /// </summary>
        public virtual void DrawVerticalString(string text, Font font, Brush brush, RectangleF rectangle, StringFormat format = null)
        {
            if (_g != null)
            {
                // A clone of the current transform is kept so that the translation and rotation
                // below can be undone afterwards and the caller's transform is unchanged.
                System.Drawing.Drawing2D.Matrix m = _g.Transform;

                // Translation comes before rotation because both are applied on top of the world
                // matrix; in this order the rotation turns about the new origin at the rectangle's
                // lower left corner.
                _g.TranslateTransform(rectangle.X, rectangle.Y + rectangle.Width);
                _g.RotateTransform(-90);
                if (format != null)
                {
                    // The layout rectangle sits at the rotated origin, with Width and Height kept
                    // as given, so text fits along the swapped axes.
                    _g.DrawString(text, font, brush, new RectangleF(0, 0, rectangle.Width, rectangle.Height), format);
                }
                else
                {
                    _g.DrawString(text, font, brush, new RectangleF(0, 0, rectangle.Width, rectangle.Height));
                }
                // Putting the saved matrix back ends the rotation here; later drawing uses the
                // caller's transform again.
                _g.Transform = m;
                m.Dispose();


                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawString(string text, Font font, Brush brush, PointF point)
        {
            if (_g != null)
            {
                _g.DrawString(text, font, brush, point);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            if (_g != null)
            {
                _g.DrawLine(pen, x1, y1, x2, y2);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        public virtual void FillEllipse(Brush brush, float x, float y, float width, float height)
        {
            if (_g != null)
            {
                _g.FillEllipse(brush, x, y, width, height);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// sweeplAngle and startAngle are in degrees, measured clockwise from the x axis as
        /// Graphics defines them; the arc lies on the ellipse bounded by x, y, width and height.
        /// </summary>
        public virtual void DrawArc(Pen pen, float x, float y, float width, float height, float startAngle, float sweeplAngle)
        {
            if (_g != null)
            {
                _g.DrawArc(pen, x, y, width, height, startAngle, sweeplAngle);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// Overwrites everything drawn so far with the colour.
        /// </summary>
        public virtual void Clear(Color color)
        {
            if (_g != null)
            {
                _g.Clear(color);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// This and the next two members change the shared world transform, so their effect lasts
        /// across calls and across wrappers of the same Graphics.
        /// </summary>
        public virtual void RotateTransform(float angle)
        {
            if (_g != null)
            {
                _g.RotateTransform(angle);
                return;
            }
            throw new InvalidOperationException("Conversion to System.Drawing not supported");
        }

        /// <summary>
        /// Resets to the identity transform. That also discards any scale, rotation or translation
        /// set before the Graphics was wrapped.
        /// </summary>
        public virtual void ResetTransform()
        {
            if (_g != null)
            {
                _g.ResetTransform();
                return;
            }
            throw new InvalidOperationException("Conversion to System.Drawing not supported");
        }

        public virtual void TranslateTransform(float dx, float dy)
        {
            if (_g != null)
            {
                _g.TranslateTransform(dx, dy);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// Hands the raw Graphics to the chart's printing support, which renders the chart into
        /// position on this surface. A derived type without a surface must override this to print
        /// charts.
        /// </summary>
        public virtual void PrintPaint(Chart chart, Rectangle position)
        {
            if (_g != null)
            {
                chart.Printing.PrintPaint(_g, position);
                return;
            }
            throw new InvalidOperationException("conversion to System.Drawing not supported");
        }

        /// <summary>
        /// Used by the implicit conversion to Graphics. With no surface it throws
        /// NotImplementedException rather than the InvalidOperationException of the other members,
        /// so a catch of one type will not catch the other.
        /// </summary>
        protected virtual Graphics ToGrafics()
        {
            if (_g != null)
            {
                return _g;
            }
            throw new NotImplementedException("conversion to System.Drawing not supported");
        }
    }
}
