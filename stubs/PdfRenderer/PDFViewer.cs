// Stand-in for the Paroxe PDF Renderer asset: the PDF viewer component (loads a file, counts its pages, pages through it; nothing is drawn).
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Paroxe.PdfRenderer
{
    public class PDFViewer : MonoBehaviour
    {
        public enum FileSourceType
        {
            StreamingAssets,
            PersistentData,
            FilePath
        }

        [SerializeField]
        private FileSourceType m_FileSource = FileSourceType.StreamingAssets;
        [SerializeField]
        private string m_Folder = "";
        [SerializeField]
        private string m_FileName = "";
        [SerializeField]
        private string m_FilePath = "";
        [SerializeField]
        private bool m_LoadOnEnable = true;
        [SerializeField]
        private float m_ScrollSensitivity = 75f;

        private PDFDocument m_Document;
        private int m_CurrentPageIndex;

        public FileSourceType FileSource
        {
            get { return m_FileSource; }
            set { m_FileSource = value; }
        }

        public string Folder
        {
            get { return m_Folder; }
            set { m_Folder = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set
            {
                if (m_FileName == value)
                    return;
                m_FileName = value;
                if (isActiveAndEnabled)
                    LoadDocument();
            }
        }

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        public bool LoadOnEnable
        {
            get { return m_LoadOnEnable; }
            set { m_LoadOnEnable = value; }
        }

        public float ScrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }

        public PDFDocument Document
        {
            get { return m_Document; }
        }

        public bool IsLoaded
        {
            get { return m_Document != null; }
        }

        public int PageCount
        {
            get { return m_Document != null ? m_Document.GetPageCount() : 0; }
        }

        public int CurrentPageIndex
        {
            get { return m_CurrentPageIndex; }
            set { GoToPage(value); }
        }

        private string FileLocation
        {
            get
            {
                switch (m_FileSource)
                {
                    case FileSourceType.PersistentData:
                        return Path.Combine(Application.persistentDataPath, m_Folder ?? "", m_FileName ?? "");
                    case FileSourceType.FilePath:
                        return m_FilePath;
                    default:
                        return Path.Combine(Application.streamingAssetsPath, m_Folder ?? "", m_FileName ?? "");
                }
            }
        }

        private void OnEnable()
        {
            if (m_LoadOnEnable && !string.IsNullOrEmpty(m_FileSource == FileSourceType.FilePath ? m_FilePath : m_FileName))
                LoadDocument();
        }

        private void OnDisable()
        {
            UnloadDocument();
        }

        public void LoadDocument(int pageIndex = 0)
        {
            UnloadDocument();
            string path = FileLocation;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Debug.LogWarning("PDFViewer: file not found: " + path);
                return;
            }
            PDFDocument document = new PDFDocument(File.ReadAllBytes(path));
            if (!document.IsValid)
            {
                Debug.LogWarning("PDFViewer: not a PDF file: " + path);
                return;
            }
            m_Document = document;
            GoToPage(pageIndex);
        }

        public void UnloadDocument()
        {
            m_Document = null;
            m_CurrentPageIndex = 0;
        }

        public void GoToPage(int pageIndex)
        {
            if (m_Document == null)
                return;
            m_CurrentPageIndex = Mathf.Clamp(pageIndex, 0, Mathf.Max(0, PageCount - 1));
            ScrollRect scrollRect = GetComponentInChildren<ScrollRect>();
            if (scrollRect != null && scrollRect.verticalScrollbar != null)
                scrollRect.verticalScrollbar.value = PageCount <= 1 ? 1f : 1f - (float)m_CurrentPageIndex / (PageCount - 1);
        }

        public void GoToNextPage()
        {
            GoToPage(m_CurrentPageIndex + 1);
        }

        public void GoToPreviousPage()
        {
            GoToPage(m_CurrentPageIndex - 1);
        }
    }
}
