using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace PriraVik.Desktop.PrintServicesCore.Services
{
    /// <summary>
    /// Used by PrintRTF: lays a flow document's pages out on the printer's page size and shifts
    /// each page by the margin.
    /// </summary>
    public class DocumentPaginatorWrapper : DocumentPaginator
    {
        private readonly DocumentPaginator _paginator;
        private readonly Size _pageSize;
        private readonly Size _margin;

        /// <summary>The content is laid out inside the page less a margin on each side.</summary>
        public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin)
        {
            _paginator = paginator;
            _pageSize = pageSize;
            _margin = margin;
            _paginator.PageSize = new Size(System.Math.Max(1, pageSize.Width - margin.Width * 2), System.Math.Max(1, pageSize.Height - margin.Height * 2));
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            DocumentPage page = _paginator.GetPage(pageNumber);
            ContainerVisual shifted = new ContainerVisual();
            shifted.Children.Add(page.Visual);
            shifted.Transform = new TranslateTransform(_margin.Width, _margin.Height);
            return new DocumentPage(shifted, _pageSize, new Rect(new Point(0, 0), _pageSize), new Rect(new Point(_margin.Width, _margin.Height), page.Size));
        }

        public override bool IsPageCountValid { get { return _paginator.IsPageCountValid; } }

        public override int PageCount { get { return _paginator.PageCount; } }

        public override Size PageSize
        {
            get { return _paginator.PageSize; }
            set { _paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source { get { return _paginator.Source; } }
    }
}
