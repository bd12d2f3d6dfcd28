using System.Windows.Forms;

namespace AppObjectsAndFunctions
{
    public class AppWinFormsOperations
    {
        /// <summary>
        /// Asks for a folder; returns string.Empty when the dialog is cancelled.
        /// </summary>
        public string BrowserForFolder(string initialFolder)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = initialFolder;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
            }
            return string.Empty;
        }
    }
}
