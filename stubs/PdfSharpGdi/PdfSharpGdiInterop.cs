// Stand-in for the System.Drawing (GDI+) interop of PDFsharp 1.50's GDI build ("PDFsharp-gdi", not served as a
// package here). The served PDFsharp 1.50.4000-beta3b is the core build: it writes real PDF but takes only its own
// XPen/XBrush/XColor/XRect/XImage. This file gives 019's SharpPGraphics the GDI members it calls, as extension
// methods over the core API: XGraphics drawing with System.Drawing Pen/Brush/Color/RectangleF, XTextFormatter with
// a RectangleF, XRect.ToRectangleF, and the conversions the GDI build made implicitly (Pen -> XPen, Brush -> XBrush,
// Color -> XColor, Image -> XImage as XImage.FromGdiPlusImage did). Like the GDI build's conversions, only solid
// colour pens and brushes convert. XGraphics.Graphics (the GDI+ surface behind an XGraphics, null for a PDF page
// in the GDI build too) is Graphics(): the core build has no GDI+ surface.
// Fonts: XFont(System.Drawing.Font, ...) reads the font file through Windows GDI (GetDC/GetFontData), which Mono
// does not have; ToXFont makes the XFont from the font's family name, size and style instead, which resolves
// through GlobalFontSettings.FontResolver: on Windows PDFsharp's own platform resolver (GDI, as before); elsewhere
// FontConfigResolver below (the system's TrueType file that fontconfig's fc-match picks for the family).
// Compiled into the main assembly with 019 (see 019_DradeVik/part.props).
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;

namespace PdfSharp.Drawing
{
    internal static class GdiInterop
    {
        /// <summary>The GDI+ Graphics behind the XGraphics: none in the core build.</summary>
        public static Graphics Graphics(this XGraphics gfx)
        {
            return null;
        }

        /// <summary>The font (size in World units, as the GDI build required) as an XFont with the given options.</summary>
        public static XFont ToXFont(this Font font, XPdfFontOptions options)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT && GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new FontConfigResolver();
            return new XFont(font.FontFamily.Name, font.Size, (XFontStyle)font.Style, options);
        }

        public static XColor ToXColor(this Color color)
        {
            return XColor.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static XRect ToXRect(this RectangleF r)
        {
            return new XRect(r.X, r.Y, r.Width, r.Height);
        }

        public static RectangleF ToRectangleF(this XRect r)
        {
            return new RectangleF((float)r.X, (float)r.Y, (float)r.Width, (float)r.Height);
        }

        /// <summary>Colour, width, dash style and line join of a solid colour pen.</summary>
        public static XPen ToXPen(this Pen pen)
        {
            if (pen.PenType != PenType.SolidColor)
                throw new NotSupportedException("Pen type not supported by PDFsharp: " + pen.PenType);
            XPen xpen = new XPen(pen.Color.ToXColor(), pen.Width);
            switch (pen.DashStyle)
            {
                case DashStyle.Dash: xpen.DashStyle = XDashStyle.Dash; break;
                case DashStyle.Dot: xpen.DashStyle = XDashStyle.Dot; break;
                case DashStyle.DashDot: xpen.DashStyle = XDashStyle.DashDot; break;
                case DashStyle.DashDotDot: xpen.DashStyle = XDashStyle.DashDotDot; break;
                default: xpen.DashStyle = XDashStyle.Solid; break;
            }
            switch (pen.LineJoin)
            {
                case LineJoin.Round: xpen.LineJoin = XLineJoin.Round; break;
                case LineJoin.Bevel: xpen.LineJoin = XLineJoin.Bevel; break;
                default: xpen.LineJoin = XLineJoin.Miter; break;
            }
            return xpen;
        }

        /// <summary>A solid brush; other brush types are not supported by PDFsharp's conversion.</summary>
        public static XBrush ToXBrush(this Brush brush)
        {
            SolidBrush solid = brush as SolidBrush;
            if (solid == null)
                throw new NotSupportedException("Brush type not supported by PDFsharp: " + brush.GetType().Name);
            return new XSolidBrush(solid.Color.ToXColor());
        }

        /// <summary>
        /// What XImage.FromGdiPlusImage did: the image as an XImage, here through XImage.FromStream (the served build
        /// reads the stream with GDI+ Image.FromStream), as a 32-bit PNG so that the alpha channel is kept (a BMP
        /// comes back without it, and transparent pixels turn black).
        /// </summary>
        public static XImage ToXImage(this Image image)
        {
            MemoryStream stream = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
            {
                // The resolution gives the drawn size where the caller gives none (72 / dpi points a pixel).
                if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                    bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                bitmap.Save(stream, ImageFormat.Png);
            }
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        public static void DrawLine(this XGraphics gfx, Pen pen, double x1, double y1, double x2, double y2)
        {
            gfx.DrawLine(pen.ToXPen(), x1, y1, x2, y2);
        }

        public static void DrawArc(this XGraphics gfx, Pen pen, double x, double y, double width, double height, double startAngle, double sweepAngle)
        {
            gfx.DrawArc(pen.ToXPen(), x, y, width, height, startAngle, sweepAngle);
        }

        public static void DrawRectangle(this XGraphics gfx, Pen pen, double x, double y, double width, double height)
        {
            gfx.DrawRectangle(pen.ToXPen(), x, y, width, height);
        }

        public static void DrawRectangle(this XGraphics gfx, Pen pen, RectangleF rect)
        {
            gfx.DrawRectangle(pen.ToXPen(), rect.ToXRect());
        }

        public static void DrawRectangle(this XGraphics gfx, Brush brush, double x, double y, double width, double height)
        {
            gfx.DrawRectangle(brush.ToXBrush(), x, y, width, height);
        }

        public static void DrawRectangle(this XGraphics gfx, XBrush brush, RectangleF rect)
        {
            gfx.DrawRectangle(brush, rect.ToXRect());
        }

        public static void DrawImage(this XGraphics gfx, XImage image, RectangleF rect)
        {
            gfx.DrawImage(image, rect.ToXRect());
        }

        public static void DrawImage(this XGraphics gfx, XImage image, RectangleF destRect, RectangleF srcRect, XGraphicsUnit srcUnit)
        {
            gfx.DrawImage(image, destRect.ToXRect(), srcRect.ToXRect(), srcUnit);
        }

        /// <summary>Fills the whole page with the colour, whatever scale or offset the drawing units have.</summary>
        public static void Clear(this XGraphics gfx, Color color)
        {
            XPoint[] corners = { new XPoint(0, 0), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height) };
            XMatrix toWorld = gfx.Transform;
            if (toWorld.HasInverse)
            {
                toWorld.Invert();
                toWorld.TransformPoints(corners);
            }
            gfx.DrawRectangle(new XSolidBrush(color.ToXColor()), new XRect(corners[0], corners[1]));
        }

        public static void DrawString(this XTextFormatter formatter, string text, XFont font, XBrush brush, RectangleF layoutRectangle, XStringFormat format)
        {
            formatter.DrawString(text, font, brush, layoutRectangle.ToXRect(), format);
        }
    }

    /// <summary>
    /// Outside Windows: the font file of a family, the TrueType file fontconfig matches for the family, weight and
    /// slant (a family that is not installed gets fontconfig's substitute, e.g. DejaVu Sans for Arial).
    /// </summary>
    internal sealed class FontConfigResolver : IFontResolver
    {
        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string pattern = familyName + (isBold ? ":bold" : "") + (isItalic ? ":italic" : "") + ":fontformat=TrueType";
            ProcessStartInfo start = new ProcessStartInfo("fc-match", "-f %{file} \"" + pattern.Replace("\"", "") + "\"")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using (Process fcMatch = Process.Start(start))
            {
                string file = fcMatch.StandardOutput.ReadToEnd().Trim();
                fcMatch.WaitForExit();
                return File.Exists(file) ? new FontResolverInfo(file) : null;
            }
        }

        /// <summary>The face name is the font file's path.</summary>
        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
