/*
 * Wraps another DocumentPaginator and adds a page-number footer. Layout, page count and size all
 * come from the wrapped paginator, and GetPage composes each of its pages with a drawn label in a
 * band underneath. Returned pages are therefore taller than PageSize by the footer height.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Renledex
{
    /// <summary>
    /// Prints a flow document page by page with "Page n of m" in a band below each page.
    /// </summary>
    public class FlowDocCustomPaginator : DocumentPaginator
    {
        const double footer = 50;
        readonly DocumentPaginator source;

        public FlowDocCustomPaginator(DocumentPaginator source, Size pageSize)
        {
            this.source = source;
            // The source lays its pages out at this size and the band is added outside it, so a
            // size of 816 × 1056 yields pages of 816 × 1106.
            source.PageSize = pageSize;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            DocumentPage page = source.GetPage(pageNumber);
            var visual = new ContainerVisual();
            visual.Children.Add(page.Visual);
            var text = new DrawingVisual();
            using (DrawingContext dc = text.RenderOpen())
            {
                // pageNumber is zero-based, so the label shows it plus one.
                var label = new FormattedText("Page " + (pageNumber + 1) + " of " + source.PageCount, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, Brushes.Black);
                // x centres the label across the page width; y = Height + (50 − label height) / 2
                // centres it vertically within the band.
                dc.DrawText(label, new Point((PageSize.Width - label.Width) / 2, PageSize.Height + (footer - label.Height) / 2));
            }
            visual.Children.Add(text);
            return new DocumentPage(visual, new Size(PageSize.Width, PageSize.Height + footer), page.BleedBox, page.ContentBox);
        }

        public override bool IsPageCountValid => source.IsPageCountValid;
        public override int PageCount => source.PageCount;
        /// <summary>
        /// Setting the size forwards it to the source, which then lays its pages out again.
        /// </summary>
        public override Size PageSize { get => source.PageSize; set => source.PageSize = value; }
        public override IDocumentPaginatorSource Source => source.Source;
    }
}
