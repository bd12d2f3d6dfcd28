using System.Windows;
using AppObjectsAndFunctions;

namespace ImageWarperManaged
{
    /// <summary>
    /// Takes a licence key and has the licence server check it.
    /// </summary>
    public partial class EnterLicense : Window
    {
        AppError error;

        public EnterLicense(MainWindow parentWindowParam)
        {
            InitializeComponent();
            ParentWindow = parentWindowParam;
            Icon = AppPrimaryDefs.ICON;
        }

        public MainWindow ParentWindow { get; set; }

        /// <summary>
        /// An empty key or a refused one shows a notice and the dialog stays; an accepted key is
        /// kept with the server's answer and the dialog closes.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            string licenseKey = txtLicenseKey.Text.Trim();
            if (licenseKey.Equals(string.Empty))
            {
                error = new AppError(AppDefs.ERROR_GUI_LICENSE_KEY_IS_EMPTY,
                    AppPrimaryDefs.ERROR_TYPE_INFO,
                    AppDefs.ERROR_GUI_LICENSE_KEY_IS_EMPTY_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_KEY_IS_EMPTY_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_KEY_IS_EMPTY_TEXT);
                error.HandleError(true, false);
                return;
            }

            string licenseType;
            string activation = new AppLicenseServer().ActivateLicense(licenseKey, out licenseType);
            if (activation.Equals(string.Empty))
            {
                error = new AppError(AppDefs.ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED,
                    AppPrimaryDefs.ERROR_TYPE_WARNING,
                    AppDefs.ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED_DETAILS,
                    AppDefs.ERROR_GUI_LICENSE_KEY_WAS_NOT_ACCEPTED_TEXT);
                error.HandleError(true, false);
                return;
            }

            AppCurrentContext.GetInstance().ActiveLicenseKey = licenseKey;
            AppPrimaryCurrentContext.GetInstance().PrimaryA = activation;
            AppPrimaryCurrentContext.GetInstance().PrimaryBType = licenseType;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
