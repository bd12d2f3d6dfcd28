using System;
using System.Windows;
using System.Windows.Input;
using AppObjectsAndFunctions;

namespace ImageWarperManaged
{
    /// <summary>
    /// Shows the sample images; a click adds one to the main canvas at the size MainWindow gives
    /// it at start.
    /// </summary>
    public partial class DefaultImages : Window
    {
        MainWindow parentWindow;
        AppError error;

        public DefaultImages(MainWindow parentWindowParam)
        {
            InitializeComponent();
            parentWindow = parentWindowParam;
            Icon = AppPrimaryDefs.ICON;
        }

        /// <summary>
        /// Unlicensed, the canvas takes at most 10 images.
        /// </summary>
        private void AddImage(string pathToImage, int width, int height)
        {
            try
            {
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    if (parentWindow.GetDraggableControlsOnMainCanvas() >= 10)
                    {
                        error = new AppError(AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS,
                                AppPrimaryDefs.ERROR_TYPE_WARNING,
                                AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                                AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                                AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                ucDraggableForApps uc = parentWindow.AddNewPointWithThisSpecification(string.Empty, string.Empty, null, null, pathToImage);
                uc.AllowSizeHigherThan200ForTrial = true;
                uc.Width = width;
                uc.Height = height;
            }
            catch (Exception ex)
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT,
                    AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS,
                    ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                    AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_TEXT);
                error.HandleError(true, false);
            }
        }

        private void imgRose1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AddImage("images/rose-165819_640.jpg", 600, 398);
        }

        private void imgRose2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AddImage("images/rose-1642970_640.jpg", 640, 398);
        }

        private void imgWaterLily_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AddImage("images/water-lily-3504363_640.jpg", 600, 360);
        }

        private void imgTulip_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AddImage("images/tulip-634023_640.jpg", 640, 360);
        }
    }
}
