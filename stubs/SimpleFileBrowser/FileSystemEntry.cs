// Stand-in for the SimpleFileBrowser asset (a modified fork): one file or folder of the listed folder.
using System.IO;

namespace SimpleFileBrowser
{
    public struct FileSystemEntry
    {
        public readonly string Path;
        public readonly string Name;
        public readonly string Extension;
        public readonly FileAttributes Attributes;

        public bool IsDirectory
        {
            get { return (Attributes & FileAttributes.Directory) == FileAttributes.Directory; }
        }

        public FileSystemEntry(FileSystemInfo fileInfo)
        {
            Path = fileInfo.FullName;
            Name = fileInfo.Name;
            Extension = fileInfo is DirectoryInfo ? "" : fileInfo.Extension;
            Attributes = fileInfo.Attributes;
        }
    }
}
