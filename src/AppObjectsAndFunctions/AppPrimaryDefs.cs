using System.Windows.Media;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// The application's name, title, version, icon and the message types of AppError.
    /// </summary>
    public class AppPrimaryDefs
    {
        /// <summary>
        /// "Image Warper" is the full build, whose Register button shows; "Image Warper Free" is
        /// the free build.
        /// </summary>
        public static string APPLICATION_NAME = "Image Warper";
        public static string APPLICATION_CAPTION_TITLE_TEXT = "Image Warper";
        public static string APPLICATION_VERSION = "1.0";
        /// <summary>
        /// Set by MainWindow from imageWarperIcon.ico; the other windows take it.
        /// </summary>
        public static ImageSource ICON;
        public static string ERROR_TYPE_ERROR = "ERROR";
        public static string ERROR_TYPE_INFO = "INFO";
        public static string ERROR_TYPE_WARNING = "WARNING";
    }
}
