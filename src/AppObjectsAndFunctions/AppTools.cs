using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace AppObjectsAndFunctions
{
    public class AppTools
    {
        /// <summary>
        /// Reads a picture through a FileStream into memory, so the file is not kept open. When
        /// useDecodePixelWidth is true the picture is decoded at decodePixelWidth pixels wide.
        /// </summary>
        public BitmapImage GetBitmapImageFromDiskUsingFileStream(string path, int decodePixelWidth, bool useDecodePixelWidth)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                if (useDecodePixelWidth)
                {
                    image.DecodePixelWidth = decodePixelWidth;
                }
                image.StreamSource = stream;
                image.EndInit();
                return image;
            }
        }

        /// <summary>
        /// Keeps the WPF dispatcher processing its queue for the given number of milliseconds.
        /// </summary>
        public void DoEvents(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                DispatcherFrame frame = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                    new DispatcherOperationCallback(delegate (object f)
                    {
                        ((DispatcherFrame)f).Continue = false;
                        return null;
                    }), frame);
                Dispatcher.PushFrame(frame);
                System.Threading.Thread.Sleep(1);
            }
            while (DateTime.Now < end);
        }
    }
}
