using System;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// Licence state and working folder, shared by the whole application.
    /// </summary>
    public class AppPrimaryCurrentContext
    {
        private static AppPrimaryCurrentContext _appPrimaryInstance;

        /// <summary>
        /// The licence server's activation answer; string.Empty until a licence is accepted.
        /// </summary>
        public string PrimaryA = string.Empty;
        /// <summary>
        /// The licence type; string.Empty until a licence is accepted.
        /// </summary>
        public string PrimaryBType = string.Empty;
        private string workingFolder = AppDomain.CurrentDomain.BaseDirectory;

        public static AppPrimaryCurrentContext GetInstance()
        {
            if (_appPrimaryInstance == null)
            {
                _appPrimaryInstance = new AppPrimaryCurrentContext();
            }
            return _appPrimaryInstance;
        }

        /// <summary>
        /// The folder that holds the settings file.
        /// </summary>
        public string WorkingFolder
        {
            get { return workingFolder; }
            set { workingFolder = value; }
        }
    }
}
