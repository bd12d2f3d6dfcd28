using System.Windows;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// A failure or notice shown to the user.
    /// </summary>
    public class AppError
    {
        private string code;
        private string type;
        private string details;
        private string technicalDetails;
        private string text;

        public AppError(string code, string details, string technicalDetails, string text)
            : this(code, AppPrimaryDefs.ERROR_TYPE_ERROR, details, technicalDetails, text)
        {
        }

        public AppError(string code, string type, string details, string technicalDetails, string text)
        {
            this.code = code;
            this.type = type;
            this.details = details;
            this.technicalDetails = technicalDetails;
            this.text = text;
        }

        /// <summary>
        /// Shows a message box titled with the text; an error also shows its technical details.
        /// When closeApplication is true the application shuts down afterwards.
        /// </summary>
        public void HandleError(bool showMessage, bool closeApplication)
        {
            if (showMessage)
            {
                string message = details;
                MessageBoxImage icon = MessageBoxImage.Information;
                if (type == AppPrimaryDefs.ERROR_TYPE_ERROR)
                {
                    message += AppDefs.NEWLINE + AppDefs.NEWLINE + code + AppDefs.NEWLINE + technicalDetails;
                    icon = MessageBoxImage.Error;
                }
                else if (type == AppPrimaryDefs.ERROR_TYPE_WARNING)
                {
                    icon = MessageBoxImage.Warning;
                }
                MessageBox.Show(message, text, MessageBoxButton.OK, icon);
            }
            if (closeApplication)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
