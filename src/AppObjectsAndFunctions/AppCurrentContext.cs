using System.Collections.Generic;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// The active licence key and the shared state of the canvas.
    /// </summary>
    public class AppCurrentContext
    {
        private static AppCurrentContext _appInstance;

        /// <summary>
        /// string.Empty until a licence key is accepted.
        /// </summary>
        public string ActiveLicenseKey = string.Empty;
        public bool ShowActionLabel = true;
        public List<ucDraggableForApps> BackgroundQueue = new List<ucDraggableForApps>();
        public List<ucDraggableForApps> NormalImageQueue = new List<ucDraggableForApps>();

        public static AppCurrentContext GetInstance()
        {
            if (_appInstance == null)
            {
                _appInstance = new AppCurrentContext();
            }
            return _appInstance;
        }
    }
}
