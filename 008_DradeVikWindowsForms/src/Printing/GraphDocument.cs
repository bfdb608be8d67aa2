using System;
using System.Drawing;
using System.Drawing.Printing;

namespace DradeVik.Printing
{
    /// <summary>
    /// Draws one page on graph. sender is the GraphDocument when printing (anything else when the
    /// same code paints on screen). Returns true while more pages follow.
    /// </summary>
    public delegate bool Illustrator(Graphics graph, object sender);

    /// <summary>
    /// A PrintDocument whose pages are drawn by an Illustrator, one call per page, until it
    /// returns false.
    /// </summary>
    public class GraphDocument : PrintDocument
    {
        private readonly Illustrator _illustrator;

        public GraphDocument(Illustrator illustrator)
        {
            _illustrator = illustrator;
            PageSettings = new GraphPageSettings(this);
        }

        /// <summary>
        /// The page areas the illustrator draws into.
        /// </summary>
        public GraphPageSettings PageSettings { get; private set; }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            e.HasMorePages = _illustrator(e.Graphics, this);
        }
    }

    /// <summary>
    /// Page areas of a GraphDocument, from its default page settings, in hundredths of an inch.
    /// </summary>
    public class GraphPageSettings
    {
        private readonly PrintDocument _document;

        internal GraphPageSettings(PrintDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// The page inside its margins.
        /// </summary>
        public Rectangle BodyArea
        {
            get
            {
                PageSettings page = _document.DefaultPageSettings;
                Rectangle bounds = page.Bounds;
                Margins margins = page.Margins;
                return new Rectangle(margins.Left, margins.Top,
                    bounds.Width - margins.Left - margins.Right,
                    bounds.Height - margins.Top - margins.Bottom);
            }
        }
    }
}
