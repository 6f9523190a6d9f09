// Stand-in for the Paroxe PDF Renderer asset (Internal.Viewer): where the viewer's vertical scroll sits for a page.
namespace Paroxe.PdfRenderer.Internal.Viewer
{
    public static class PDFViewerLayout
    {
        public static float ScrollPositionOfPage(int pageIndex, int pageCount)
        {
            if (pageCount <= 1)
                return 1f;
            if (pageIndex < 0)
                pageIndex = 0;
            if (pageIndex > pageCount - 1)
                pageIndex = pageCount - 1;
            return 1f - (float)pageIndex / (pageCount - 1);
        }
    }
}
