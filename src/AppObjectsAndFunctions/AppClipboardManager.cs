using System.Windows;
using System.Windows.Media.Imaging;

namespace AppObjectsAndFunctions
{
    public class AppClipboardManager
    {
        /// <summary>
        /// The clipboard's image as a BitmapImage, or null when it holds none.
        /// </summary>
        public BitmapImage GetGetImageFromClipboard()
        {
            BitmapSource source = Clipboard.GetImage();
            if (source == null)
            {
                return null;
            }
            return new AppBitmapOperations().GetBitmapImageFromBitmapSource(source);
        }
    }
}
