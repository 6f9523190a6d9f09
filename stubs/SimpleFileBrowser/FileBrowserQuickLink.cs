// Stand-in for the SimpleFileBrowser asset (a modified fork): a quick link to a folder (selecting it opens the folder).
using UnityEngine;

namespace SimpleFileBrowser
{
    public class FileBrowserQuickLink : FileBrowserItem
    {
        public string TargetPath { get; private set; }
        public Sprite Icon { get; private set; }

        internal void SetQuickLink(string linkName, string targetPath, Sprite icon, int position)
        {
            SetEntry(linkName, targetPath, true, position);
            TargetPath = targetPath;
            Icon = icon;
        }
    }
}
