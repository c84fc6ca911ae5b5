/*
 * Represents one deployable zip offered as a tick box. It holds the archive's full path, a display
 * name taken from the file name without its extension, and a checked flag that raises
 * property-change notification so the UI and CanDoCreate see the current selection.
 */
using YJC.Toolkit.Utility;
using System.IO;
using YJC.Toolkit.Data;

namespace Toolkit.Tk5AppSuite
{
    class DeployZipFile:NotifyPropertyObject,ISupportSwitcherCommand
    {
        string fileName;

        bool fIsChecked=false;
        string fileDisplay;

        public DeployZipFile(string fileName)
        {
            this.FileName = fileName;
            // Only the last path segment minus its final extension is shown, e.g. Demo.v1.zip
            // displays as Demo.v1.
            this.DisplayName = Path.GetFileNameWithoutExtension(this.FileName);
        }

        /// <summary>
        /// Gets or Sets 文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            private set { fileName = value; }
        }

        public string DisplayName
        {
            get { return fileDisplay; }
            private set { fileDisplay = value; }
        }

        public bool IsChecked
        {
            get { return fIsChecked; }
            set
            {
                // Notification fires only on a real change, so assigning the same value again
                // raises no IsChecked event.
                if (fIsChecked != value)
                {
                    fIsChecked = value;
                    OnPropertyChanged("IsChecked");
                }

            }
        }

    }
}
