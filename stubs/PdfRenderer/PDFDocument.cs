// Stand-in for the Paroxe PDF Renderer asset: a loaded PDF document (its bytes and page count; pages are not rendered).

namespace Paroxe.PdfRenderer
{
    public class PDFDocument
    {
        private readonly byte[] m_Bytes;
        private readonly int m_PageCount;

        public PDFDocument(byte[] buffer)
        {
            m_Bytes = buffer;
            m_PageCount = PDFFileParser.CountPages(buffer);
        }

        public bool IsValid
        {
            get { return PDFFileParser.IsPdf(m_Bytes); }
        }

        public int GetPageCount()
        {
            return m_PageCount;
        }
    }
}
