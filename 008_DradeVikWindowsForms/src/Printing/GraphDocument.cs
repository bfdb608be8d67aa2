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
        /// The document's page orientation, colour and margins (its default page settings).
        /// </summary>
        public bool Landscape
        {
            get { return _document.DefaultPageSettings.Landscape; }
            set { _document.DefaultPageSettings.Landscape = value; }
        }

        public bool Color
        {
            get { return _document.DefaultPageSettings.Color; }
            set { _document.DefaultPageSettings.Color = value; }
        }

        public Margins Margins
        {
            get { return _document.DefaultPageSettings.Margins; }
            set { _document.DefaultPageSettings.Margins = value; }
        }

        /// <summary>
        /// The whole page.
        /// </summary>
        public Rectangle Bounds
        {
            get { return _document.DefaultPageSettings.Bounds; }
        }

        /// <summary>
        /// The bands the page's header and footer texts are drawn into (the archive view sets them per page).
        /// </summary>
        public Stripe HeaderArea { get; set; }

        public Stripe FooterArea { get; set; }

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
