/*
 * Runs the main window of a WPF image editor. Draggable image controls (ucDraggableForApps) sit on
 * a large scrolling canvas, and the window handles keyboard shortcuts, clipboard and file-drop
 * import, export of all images to a folder, and a render of the canvas into a new image. The
 * constructor reads a settings file into fields, sizes the canvas and may add four sample images;
 * Window_Closing hands the same fields back through a context singleton and saves them. Every
 * image control is created by AddNewPointWithThisSpecification, which subscribes this window to
 * its events; CallCommand or DeleteTheseUCDraggables unsubscribes them on removal. The field
 * lastUcClicked is set by click, hover and duplicate events, and most shortcuts act on it. License
 * state is read again from two context singletons at each gated action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using AppObjectsAndFunctions;

namespace ImageWarperManaged
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, InterfaceMainWindow
    {

        
        /// <summary>
        /// One instance serves the whole window. It converts between GDI+ bitmaps and WPF image
        /// sources, builds the ruler bitmaps and renders canvasTop for
        /// GetImageOfCanvasOnlyFinalImagesIntoUC.
        /// </summary>
        AppBitmapOperations bitmapOps;

        /// <summary>
        /// Shared helper. Its DoEvents calls pace the fading labels and the end of the canvas
        /// render, and its file-stream loader reads dropped files.
        /// </summary>
        AppTools tools;
        /// <summary>
        /// Copies of canvasTop's fixed size, taken in the constructor. UpdateTopAndLeftIndicators
        /// divides by these minus the viewport size, so they must be set before the first scroll
        /// event reaches it.
        /// </summary>
        double canvasWidth;
        double canvasHeight;
        /// <summary>
        /// Group id of the most recently created image control. Each drop, paste or canvas render
        /// overwrites it with a fresh GUID, and OnControlDeleted deletes all controls that share a
        /// group id together.
        /// </summary>
        string guid;
        /// <summary>
        /// Holds the last AppError built by any handler; each handler replaces it before calling
        /// HandleError.
        /// </summary>
        AppError error;
        /// <summary>
        /// Current selection, which the keyboard shortcuts act on. It is set by click, hover,
        /// duplicate and the interface setter. It is reset to null when the Delete key or
        /// DeleteTheseUCDraggables removes its control.
        /// </summary>
        ucDraggableForApps lastUcClicked = null;
        /// <summary>
        /// Running creation counter. Each new control stores the incremented value, so the first
        /// control after start or after clearEverything_Click gets 1.
        /// </summary>
        int orderOfPoint = 0;

        /// <summary>
        /// The three display settings are loaded from the settings file in the constructor and
        /// handed back to the settings on closing. All three start as true before the file is read.
        /// </summary>
        bool showTextsAtTheTop;
        bool showInitialImagesAtTheTop;
        bool enableUndoRedo;

        /// <summary>
        /// Re-entrancy flag for ShowActionLabel: 1 means no fade is running, 0 means one is in
        /// progress and further calls return without showing anything.
        /// </summary>
        int enterShowActionLabel = 1;
        
        /// <summary>
        /// Supplies the folder picker used by SaveAllImagesToAFolder.
        /// </summary>
        AppWinFormsOperations winFormsOps;

        /// <summary>
        /// Mode and starting radius that Ctrl+W hands to the selected control each time it shows
        /// its image warper form. Their defaults, 0 and 30, are also restored by the defaults menu
        /// item.
        /// </summary>
        byte imageWarperMode;
        short initialRadius;

        /// <summary>
        /// Counts undo and redo presses together. A label appears only on every 40th press, and
        /// then the count restarts from 0.
        /// </summary>
        int showActionLabelCounter;

        /// <summary>
        /// Builds the window in this order: helpers, then title and icon, then settings, then
        /// canvas size, then sample images. The sample positions depend on adjustTopCanvasTop,
        /// which both the edition check and the loaded settings can change, so they must come last.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            tools = new AppTools();
            bitmapOps = new AppBitmapOperations();

            // The window starts in the normal state at the top-left corner; it is maximized later,
            // once the canvas has been sized.
            this.WindowState = WindowState.Normal;
            this.Top = 0;
            this.Left = 0;

            // Vertical shift subtracted from the sample images' Y positions. The free edition sets
            // 45 and the full edition -15; hiding the top texts overrides either with 170.
            int adjustTopCanvasTop = 0;
            

            winFormsOps = new AppWinFormsOperations();

            
            // Any failure from here on is reported as a GUI initialization error. The window still
            // opens, with whatever had been set up before the failure.
            try
            {
                // The edition is chosen by an exact, case-sensitive match of the application name
                // constant. A name matching neither branch keeps the title from the markup and a
                // shift of 0.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper Free"))
                {
                    this.Title = "Image Warper Free Version";
                    // In the free edition, lblVisitUs moves 115 units right into the space freed
                    // by hiding label1 and the registration button.
                    Canvas.SetLeft(lblVisitUs, Canvas.GetLeft(lblVisitUs) + 115);
                    label1.Visibility = Visibility.Hidden;
                    btnRegister.Visibility = Visibility.Hidden;
                    adjustTopCanvasTop = 45;
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                {
                    this.Title = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT + " " + AppPrimaryDefs.APPLICATION_VERSION;

                    // The app counts as unlicensed when either the primary value or the active
                    // license key is empty. The title then carries a registration prompt;
                    // otherwise it shows the license type. The same two-part check recurs at every
                    // gated action in this window.
                    if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                    {
                        this.Title += " ∞ Please provide a valid license key to use all the features of the application!";
                    }
                    else if (!AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) && !AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                    {
                        this.Title += " ∞ " + AppPrimaryCurrentContext.GetInstance().PrimaryBType + " License";
                    }

                    adjustTopCanvasTop = -15;
                }


                // The icon is read from an application resource stream and stored in the shared
                // AppPrimaryDefs.ICON, so the same frame can be reused, then set on this window.
                AppPrimaryDefs.ICON = BitmapFrame.Create(Application.GetResourceStream(new Uri("imageWarperIcon.ico", System.UriKind.RelativeOrAbsolute)).Stream);

                this.Icon = AppPrimaryDefs.ICON;


                // Defaults are assigned before the file is read, so any key absent from the
                // settings file keeps its default here.
                string workingFolder = AppPrimaryCurrentContext.GetInstance().WorkingFolder;
                showTextsAtTheTop = true;
                showInitialImagesAtTheTop = true;
                enableUndoRedo = true;
                imageWarperMode = 0;
                initialRadius = 30;

                // The settings file is read only if it exists. A missing file, or a null table
                // from ReadPropertiesFromFileInHashTable, leaves every default above in place.
                string filePathSettings = System.IO.Path.Combine(workingFolder, AppDefs.FILES_APPLICATION_SETTINGS_FILE);

                if (System.IO.File.Exists(filePathSettings))
                {
                    AppStringOperations strops = new AppStringOperations();
                    System.Collections.Hashtable hashtable = strops.ReadPropertiesFromFileInHashTable(filePathSettings, AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);
                    if (hashtable != null)
                    {
                        // Each boolean setting upper-cases both the stored text and
                        // true.ToString() before comparing. "true", "TRUE" and "True" all give
                        // true, and any other text, including an empty value, gives false.
                        if (hashtable.Contains(AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP))
                        {
                            try
                            {
                                object obj = hashtable[AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP];
                                if (obj.ToString().ToUpper().Equals(true.ToString().ToUpper()))
                                {
                                    showTextsAtTheTop = true;
                                }
                                else
                                {
                                    showTextsAtTheTop = false;
                                }
                            }
                            catch
                            {
                                // A value whose ToString throws, such as a null entry, falls back
                                // to false here. The undo/redo setting below falls back to true
                                // instead.
                                showTextsAtTheTop = false;
                            }
                        }

                        if (hashtable.Contains(AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP))
                        {
                            try
                            {
                                object obj = hashtable[AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP];
                                if (obj.ToString().ToUpper().Equals(true.ToString().ToUpper()))
                                {
                                    showInitialImagesAtTheTop = true;
                                }
                                else
                                {
                                    showInitialImagesAtTheTop = false;
                                }
                            }
                            catch
                            {
                                showInitialImagesAtTheTop = false;
                            }
                        }

                        if (hashtable.Contains(AppLocalDefs.APPLICATION_SETTINGS_ENABLE_UNDO_REDO))
                        {
                            try
                            {
                                object obj = hashtable[AppLocalDefs.APPLICATION_SETTINGS_ENABLE_UNDO_REDO];
                                if (obj.ToString().ToUpper().Equals(true.ToString().ToUpper()))
                                {
                                    enableUndoRedo = true;
                                }
                                else
                                {
                                    enableUndoRedo = false;
                                }
                            }
                            catch
                            {
                                // Undo/redo falls back to enabled when its stored value cannot be
                                // read.
                                enableUndoRedo = true;
                            }
                        }

                        if (hashtable.Contains(AppLocalDefs.APPLICATION_SETTINGS_IMAGE_WARPER_MODE))
                        {
                            try
                            {
                                object obj = hashtable[AppLocalDefs.APPLICATION_SETTINGS_IMAGE_WARPER_MODE];
                                // byte.Parse accepts only 0 to 255. Text such as "300", "-1" or
                                // "abc" throws, and the catch restores mode 0.
                                imageWarperMode = byte.Parse(obj.ToString());
                            }
                            catch
                            {
                                imageWarperMode = 0;
                            }
                        }

                        if (hashtable.Contains(AppLocalDefs.APPLICATION_SETTINGS_INITIAL_RADIUS))
                        {
                            try
                            {
                                object obj = hashtable[AppLocalDefs.APPLICATION_SETTINGS_INITIAL_RADIUS];
                                // short.Parse accepts -32768 to 32767. Out-of-range or non-numeric
                                // text throws and gives back the default radius of 30.
                                initialRadius = short.Parse(obj.ToString());
                            }
                            catch
                            {
                                initialRadius = 30;
                            }
                        }
                    }
                }

                // The canvas is far larger than the screen and the scroll viewer pans over it.
                // These same sizes feed the indicator maths through canvasWidth and canvasHeight.
                canvasTop.Width = 6050;
                canvasTop.Height = 4070;

                canvasWidth = canvasTop.Width;
                canvasHeight = canvasTop.Height;

                this.WindowState = WindowState.Maximized;
                WPFAnimatedWaterEffectResources.Class1 class1 = new WPFAnimatedWaterEffectResources.Class1();

                // Hiding the top texts frees the space above the samples, so the shift becomes
                // 170. In the full edition, a sample at Y 220 then sits at 50 instead of 235.
                if (!showTextsAtTheTop)
                {
                    adjustTopCanvasTop = 170;

                    label1.Visibility = Visibility.Hidden;
                    label2.Visibility = Visibility.Hidden;
                    label3.Visibility = Visibility.Hidden;
                    label5.Visibility = Visibility.Hidden;
                }


                // The four samples form a two-by-two grid: X is 10 or 620, and Y is 220 or 620
                // minus the shift. Each gets an empty segment type and an empty group id. Each
                // sets AllowSizeHigherThan200ForTrial before receiving its own size, which
                // replaces the 100 by 100 default from AddNewPointWithThisSpecification.
                if (showInitialImagesAtTheTop) 
                {
                    ImageWarperManaged.UserControls.ucImageWarperHost host = new ImageWarperManaged.UserControls.ucImageWarperHost();

                    host.Width = 500;
                    host.Height = 500;

                    //init images
                    ucDraggableForApps uc = AddNewPointWithThisSpecification(string.Empty, string.Empty, 10, 220 - adjustTopCanvasTop, "images/rose-165819_640.jpg");
                    uc.AllowSizeHigherThan200ForTrial = true;
                    uc.Width = 600;
                    uc.Height = 398;

                    uc = AddNewPointWithThisSpecification(string.Empty, string.Empty, 620, 220 - adjustTopCanvasTop, "images/rose-1642970_640.jpg");
                    uc.AllowSizeHigherThan200ForTrial = true;
                    uc.Width = 640;
                    uc.Height = 398;

                    uc = AddNewPointWithThisSpecification(string.Empty, string.Empty, 10, 620 - adjustTopCanvasTop, "images/water-lily-3504363_640.jpg");
                    uc.AllowSizeHigherThan200ForTrial = true;
                    uc.Width = 600;
                    uc.Height = 360;

                    uc = AddNewPointWithThisSpecification(string.Empty, string.Empty, 620, 620 - adjustTopCanvasTop, "images/tulip-634023_640.jpg");
                    uc.AllowSizeHigherThan200ForTrial = true;
                    uc.Width = 640;
                    uc.Height = 360;
                }
            }
            catch (Exception errLoad)
            {
                // The exception message and stack trace go into the details text, so the failing
                // step can be traced.
                this.error = new AppError(AppDefs.ERROR_GUI_INITIALIZATION_ERROR,
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR_DETAILS,
                    errLoad.Message + AppDefs.NEWLINE + errLoad.StackTrace,
                    AppDefs.ERROR_GUI_INITIALIZATION_ERROR_TEXT);
                this.error.HandleError(true, false);
            }
        }

        // ************************* MAIN BUTTONS ************************
        #region BUTTONS       
        private void btnDraw_Click(object sender, RoutedEventArgs e)
        {
            // Opens the default images window without blocking. Setting Owner keeps it above this
            // window, and WPF closes it when this window closes.
            DefaultImages frmDefaultImages = new DefaultImages(this);
            frmDefaultImages.Owner = this;
            frmDefaultImages.Show();
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // Only the full edition has a registration flow; in any other edition the click does
            // nothing.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
            {
                // ShowDialog blocks until the license window closes, so the license check below
                // sees whatever that window stored.
                EnterLicense enlic = new EnterLicense(this);
                enlic.ParentWindow = this;
                enlic.Owner = this;
                enlic.ShowDialog();

                // After a successful registration, every image control already on the canvas is
                // switched to registered. Copy controls are left out because
                // GetListOfUcDraggablesInThisCanvas filters them.
                if (!(AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
                {
                    //license checked and valid, remove 200 radius restriction
                    List<ucDraggableForApps> subListUC = GetListOfUcDraggablesInThisCanvas(canvasTop);

                    foreach (ucDraggableForApps uc in subListUC)
                    {
                        uc.SetCustomIsAppRegisteredForImageWarperEffect(true);
                    }
                }
            }
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // Unlicensed users get an information message first. There is no return after it, so
            // the Change dialog opens in either case.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
            {
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {
                    this.error = new AppError(AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP,
                    AppPrimaryDefs.ERROR_TYPE_INFO,
                    AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                    AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_DETAILS,
                    AppDefs.ERROR_GUI_THE_SETTINGS_IN_THIS_VIEW_ARE_ONLY_AVAILABLE_IN_THE_FULL_VERSION_OF_THE_APP_TEXT);
                    this.error.HandleError(true, false);
                }

                // The dialog is modal, so the loop below runs only after it closes.
                Change frmChange = new Change(this);

                frmChange.ShowDialog();

                // The undo/redo setting is pushed to every image control, but only once
                // lastUcClicked has been set by a click, hover or duplicate.
                if (lastUcClicked != null)
                {
                    List<ucDraggableForApps> listUc = GetListOfUcDraggablesInThisCanvas(canvasTop);
                    foreach (ucDraggableForApps uc in listUc)
                    {
                        PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(uc);
                    }
                }
            }
        }

        #endregion // BUTTONS

        #region CANVAS AND OTHER EVENTS
        private void canvasTop_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            try
            {
                // The hyperlink's absolute URI is started as a process. Marking the event handled
                // stops the hyperlink from also navigating on its own.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch 
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION,
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS,
                    AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_TEXT);
                this.error.HandleError(true, false);
            }
        }

        private void scrollViewer1_Drop(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Each scroll refreshes the position indicators and the rulers. It also pins canvas2 to
        /// the visible top-right area: 50 units in from canvas1's right edge, shifted by the
        /// current offsets.
        /// </summary>
        private void scrollViewer1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateTopAndLeftIndicators();
            UpdateMeasurementImageIndicators();

            Canvas.SetLeft(canvas2, scrollViewer1.HorizontalOffset + canvas1.ActualWidth - canvas2.ActualWidth - 50);
            Canvas.SetTop(canvas2, scrollViewer1.VerticalOffset);
        }

        /// <summary>
        /// Builds fresh 20-unit-thick ruler bitmaps matching canvas1's current size, starting at
        /// the scroll offsets, so the ruler marks follow the scrolled content. Runs on every scroll
        /// change.
        /// </summary>
        public void UpdateMeasurementImageIndicators()
        {
            System.Drawing.Bitmap bmp = bitmapOps.BuildMeasurementBitmapForX((int)canvas1.ActualWidth, 20, (int)scrollViewer1.HorizontalOffset);

            imgMeasurementIndicatorX.Width = canvas1.ActualWidth;
            imgMeasurementIndicatorX.Source = bitmapOps.GetBitmapImageFromBitmap(bmp);
            // Each GDI+ bitmap is disposed once its converted image has been assigned, so repeated
            // scrolling does not build up undisposed bitmaps.
            bmp.Dispose();

            bmp = bitmapOps.BuildMeasurementBitmapForY(20, (int)canvas1.ActualHeight, (int)scrollViewer1.VerticalOffset);
            imgMeasurementIndicatorY.Height = canvas1.ActualHeight;
            imgMeasurementIndicatorY.Source = bitmapOps.GetBitmapImageFromBitmap(bmp);
            
            bmp.Dispose();
        }

        /// <summary>
        /// Maps each scroll offset to a percentage of the scrollable range, then places an
        /// indicator image at that percentage along a strip of the window.
        /// </summary>
        public void UpdateTopAndLeftIndicators()
        {
            double horOff = scrollViewer1.HorizontalOffset;

            // Example: window 1920 wide, viewer 1885 wide, range 6050 - 1885 = 4165. An offset of
            // 2082.5 gives 50 percent; 50 * (1920 - 77) / 100 = 921.5, and adding 17 places the
            // indicator at 938.5. The strip therefore runs from 17 to ActualWidth - 60.
            double horPercent = (horOff * 100) / (canvasWidth - scrollViewer1.Width);
            double horPercentOfStrip = (horPercent * (this.ActualWidth - 77));

            Canvas.SetLeft(imgIndicatorX, (horPercentOfStrip / 100) + 17);

            double verOff = scrollViewer1.VerticalOffset;

            double verPercent = (verOff * 100) / (canvasHeight - scrollViewer1.Height);
            // The vertical strip is the window height minus 95 (55, 22 and 18) and starts 18 units
            // down, mirroring the horizontal case.
            double verPercentOfStrip = (verPercent * (this.ActualHeight - 55 - 22 - 18));

            Canvas.SetTop(imgIndicatorY, (verPercentOfStrip / 100) + 18);
        }

        /// <summary>
        /// Keeps the scroll viewer 35 units narrower and 55 shorter than the window, and resizes
        /// canvas1 to the full window. ActualWidth and ActualHeight are 0 before the first layout,
        /// so Width and Height stand in then. Any layout error here is ignored.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                double width;
                if (this.ActualWidth != 0)
                {
                    width = this.ActualWidth;
                }
                else
                {
                    width = this.Width;
                }

                double height;
                if (this.ActualHeight != 0)
                {
                    height = this.ActualHeight;
                }
                else
                {
                    height = this.Height;
                }

                scrollViewer1.Width = width - 35;
                scrollViewer1.Height = height - 55;

                Canvas.SetTop(canvasTop, 0);
                // Unlike the scroll handler, this places canvas2 35 units from the right with no
                // horizontal offset; the next scroll event repositions it.
                Canvas.SetLeft(canvas2, canvas1.ActualWidth - canvas2.ActualWidth - 35);
                Canvas.SetTop(canvas2, scrollViewer1.VerticalOffset);

                canvas1.Width = width;
                canvas1.Height = height;
            }
            catch { }
        }

        /// <summary>
        /// Edge auto-scroll. While the pointer is within 55 units of the bottom or 15 of the top,
        /// each mouse move scrolls one unit that way; the same applies within 15 of the left or 28
        /// of the right. Vertical and horizontal scrolling can both happen in one event.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (e.GetPosition(this).Y > (this.ActualHeight - 55))
            {
                if (e.GetPosition(this).X < this.ActualWidth)
                {
                    scrollViewer1.ScrollToVerticalOffset(scrollViewer1.VerticalOffset + 1);
                }
            }
            else if (e.GetPosition(this).Y < 15)
            {
                scrollViewer1.ScrollToVerticalOffset(scrollViewer1.VerticalOffset - 1);
            }

            if (e.GetPosition(this).X < 15)
            {
                scrollViewer1.ScrollToHorizontalOffset(scrollViewer1.HorizontalOffset - 1);
            }
            else if ((e.GetPosition(this).X) > (this.ActualWidth - 28))
            {
                scrollViewer1.ScrollToHorizontalOffset(scrollViewer1.HorizontalOffset + 1);
            }
        }


        /// <summary>
        /// Counts image controls but not copy controls, so each image counts once. The clipboard
        /// paste uses this count for its 10-image cap on unlicensed use.
        /// </summary>
        public int GetDraggableControlsOnMainCanvas()
        {
            int result = 0;
            foreach (object obj in canvasTop.Children)
            {
                if (obj is ucDraggableForApps)
                {
                    if (! ((ucDraggableForApps)obj).IsCopyControl)
                    {
                        result++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Undo and redo are handled on key down, so holding the key makes them repeat; all other
        /// shortcuts run on key up.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        
        {
            try
            {
                // Only left Ctrl is checked. The selected control must have its image warper form
                // visible; otherwise the key does nothing.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.Z)
                {
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.IsImageWrapperWindowsFormVisible())
                        {
                            lastUcClicked.UndoLastImageForImageWarperEffect();
                            showActionLabelCounter++;
                            // Undo and redo advance the same counter. On the 40th combined press
                            // the label appears and the count restarts, so steady key repeat does
                            // not pile up labels.
                            if (showActionLabelCounter % 40 == 0)
                            {
                                ShowActionLabel(lastUcClicked, "UNDO (Image Warper)", 30, 5);
                                showActionLabelCounter = 0;
                            }
                        }
                    }
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.Y)
                {
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.IsImageWrapperWindowsFormVisible())
                        {
                            lastUcClicked.RedoLastImageForImageWarperEffect();
                            showActionLabelCounter++;
                            if (showActionLabelCounter % 40 == 0)
                            {
                                ShowActionLabel(lastUcClicked, "REDO (Image Warper)", 30, 5);
                                showActionLabelCounter = 0;
                            }
                        }
                    }
                }
            }
            catch (Exception errK)
            {
                // The key and error details go into the message; the handler then returns
                // normally.
                this.error = new AppError(AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS + errK.Message + AppDefs.NEWLINE + errK.StackTrace,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT);
                this.error.HandleError(true, false);

            }
        }


        /// <summary>
        /// Only the first matching branch runs. Ctrl+Shift+B must stay ahead of Ctrl+B, because the
        /// Ctrl+B condition also matches when Shift is held.
        /// </summary>
        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Ctrl+W toggles the selected control's image warper form. Hiding passes true;
                // showing first hands over the current mode and radius, then passes false. Either
                // way the undo/redo setting is re-applied, and a label reports
                // EnableImageWarperEffect as it stands after the toggle.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.W)
                {
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.IsImageWrapperWindowsFormVisible())
                        {
                            lastUcClicked.HideImageWrapperWindowsForm(true);

                        }
                        else
                        {
                            lastUcClicked.SetCustomImageWarperModeForImageWarperEffect(imageWarperMode);
                            lastUcClicked.SetCustomImageWarperInitialRadiusForImageWarperEffect(initialRadius);
                            lastUcClicked.ShowImageWrapperWindowsForm(false);
                        }
                        PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(lastUcClicked);

                        if (lastUcClicked.EnableImageWarperEffect)
                        {
                            ShowActionLabel(lastUcClicked, "Image Warper Started On The Selected Image!", 30, 30);
                        }
                        else
                        {
                            ShowActionLabel(lastUcClicked, "Image Warper Stopped On The Selected Image!", 30, 30);
                        }
                    }
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.R)
                {
                    // Ctrl+R toggles the form, passing false in both directions. It does not hand
                    // over mode or radius, so the control keeps whatever it last received.
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.IsImageWrapperWindowsFormVisible())
                        {
                            lastUcClicked.HideImageWrapperWindowsForm(false);                            
                        }
                        else
                        {
                            lastUcClicked.ShowImageWrapperWindowsForm(false);
                        }
                        if (lastUcClicked.EnableImageWarperEffect)
                        {
                            ShowActionLabel(lastUcClicked, "Image Warper Started On The Selected Image!", 30, 30);
                        }
                        else
                        {
                            ShowActionLabel(lastUcClicked, "Image Warper Stopped On The Selected Image!", 30, 30);
                        }
                    }
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) && e.Key == Key.U)
                {
                    // Ctrl+U differs from Ctrl+R only in passing true when showing the form.
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.IsImageWrapperWindowsFormVisible())
                        {
                            lastUcClicked.HideImageWrapperWindowsForm(false);

                        }
                        else
                        {
                            lastUcClicked.ShowImageWrapperWindowsForm(true);
                        }
                        if (lastUcClicked.EnableImageWarperEffect)
                        {
                            ShowActionLabel(lastUcClicked, "Image Warper Started On The Selected Image!", 30, 30);
                        }
                        else
                        {
                            ShowActionLabel(lastUcClicked, "Image Warper Stopped On The Selected Image!", 30, 30);
                        }
                    }
                }
                else if (e.Key.Equals(Key.B) && Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftShift))
                {
                    try
                    {
                        List<ucDraggableForApps> listUc = GetListOfUcDraggablesInThisCanvas(canvasTop);
                        foreach (ucDraggableForApps uc in listUc)
                        {
                            uc.ShowHideBorderForImage(!uc.IsImageBorderVisible);
                        }
                    }
                    catch
                    {

                    }
                }
                else if (e.Key.Equals(Key.B) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    try
                    {
                        if (lastUcClicked != null)
                        {
                            lastUcClicked.ShowHideBorderForImage(!lastUcClicked.IsImageBorderVisible);
                        }
                    }
                    catch
                    {

                    }
                }
                else if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && e.Key == Key.Enter)
                {
                    AppCanvasOperations canvOps = new AppCanvasOperations();
                    canvOps.SetUcDraggableToImageWidthAndHeight(lastUcClicked);
                }
                else if (e.Key == Key.Delete)
                {
                    if (lastUcClicked == null)
                    {
                        return;
                    }

                    if (!lastUcClicked.CanBeDeletedFromKey)
                    {
                        return;
                    }

                    string originalGroupGuid = String.Empty;
                    if (lastUcClicked.ObjectToStoreSecondValue != null)
                    {
                        originalGroupGuid = lastUcClicked.ObjectToStoreThirdValue.ToString();
                    }

                    CallCommand("DELETE", lastUcClicked);
                    lastUcClicked = null;
                }
                else if (e.Key.Equals(Key.Q) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    // Opacity is kept as a percent in SavedOpacity and moves in steps of 5.
                    // Raising adds 5 while below 100; lowering subtracts 5 while above 5. So 95
                    // becomes 100, 100 stays, 10 becomes 5 and 5 stays, and the control never
                    // reaches full transparency this way.
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.SavedOpacity < 100)
                        {
                            lastUcClicked.SavedOpacity += 5;
                        }
                        // The d suffix keeps the division in double, so 55 becomes an Opacity of
                        // 0.55.
                        lastUcClicked.Opacity = lastUcClicked.SavedOpacity / 100d;
                        ShowActionLabel(lastUcClicked, "OPACITY INCREASED TO " + lastUcClicked.SavedOpacity, 5, 10);
                    }
                }
                else if (e.Key.Equals(Key.A) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    if (lastUcClicked != null)
                    {
                        if (lastUcClicked.SavedOpacity > 5)
                        {
                            lastUcClicked.SavedOpacity -= 5;
                        }
                        lastUcClicked.Opacity = lastUcClicked.SavedOpacity / 100d;
                        ShowActionLabel(lastUcClicked, "OPACITY DECREASED TO " + lastUcClicked.SavedOpacity, 5, 10);
                    }
                }
                else if (Keyboard.IsKeyDown(Key.LeftCtrl) == false &&
                    (e.Key == Key.W || e.Key == Key.S || e.Key == Key.A || e.Key == Key.D))
                {
                    if (lastUcClicked != null)
                    {
                        if (e.Key == Key.W)
                        {
                            Canvas.SetTop(lastUcClicked, Canvas.GetTop(lastUcClicked) - 1);
                        }
                        else if (e.Key == Key.S)
                        {
                            Canvas.SetTop(lastUcClicked, Canvas.GetTop(lastUcClicked) + 1);
                        }
                        else if (e.Key == Key.A)
                        {
                            Canvas.SetLeft(lastUcClicked, Canvas.GetLeft(lastUcClicked) - 1);
                        }
                        else if (e.Key == Key.D)
                        {
                            Canvas.SetLeft(lastUcClicked, Canvas.GetLeft(lastUcClicked) + 1);
                        }

                        Call_OnControlMoved(lastUcClicked, new EventArgs());
                    }
                }
                else if (e.Key.Equals(Key.V) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    // Ctrl+V runs the paste handler with null arguments; Ctrl+C asks the selected
                    // control to copy its own image.
                    Call_getImageFromClipboard_Click();
                }
                else if (e.Key.Equals(Key.C) && Keyboard.IsKeyDown(Key.LeftCtrl))
                {
                    Call_putImageInClipboard();
                }
                else if (e.Key.Equals(Key.F1))
                {
                    // F1 opens Help modally. T has no modifier check and calls Call_WriteSomething
                    // on the selected control.
                    Help frmHelp = new Help();
                    frmHelp.ShowDialog();
                }
                else if (e.Key.Equals(Key.T))
                {
                    if (lastUcClicked != null)
                    {
                        lastUcClicked.Call_WriteSomething();
                    }
                }

                // Any key other than Up or Down pulls focus back to the window, so the following
                // shortcuts keep reaching these handlers. Up and Down leave focus where it is.
                if ((e.Key != Key.Up && e.Key != Key.Down) && this.IsFocused == false)
                {
                    this.Focus();
                }
            }
            catch (Exception errK)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS + errK.Message + AppDefs.NEWLINE + errK.StackTrace,
                    AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT);
                this.error.HandleError(true, false);

            }
        }


        /// <summary>
        /// Pushes only the undo/redo setting. Mode and radius reach a control separately, when
        /// Ctrl+W shows its form.
        /// </summary>
        public void PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(ucDraggableForApps inThisUcDraggable)
        {
            inThisUcDraggable.SetCustomEnableUndoRedo(enableUndoRedo);
        }
        
        /// <summary>
        /// Lets the shortcut reuse the paste handler, which reads neither argument, so null is
        /// passed for both.
        /// </summary>
        public void Call_getImageFromClipboard_Click()
        {
            getImageFromClipboard_Click(null, null);
        }

        #endregion // CANVAS AND OTHER EVENTS


        /// <summary>
        /// In the full edition without a license, every drop is refused with an information
        /// message, even one holding no files. The free edition refuses file drops. Only a licensed
        /// full edition, or a name matching neither edition, reaches the loading loop.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            try
            {
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                {
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
                    {
                        error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                                AppPrimaryDefs.ERROR_TYPE_INFO,
                                AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                                AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                                AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper Free"))
                    {
                        error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                                    AppPrimaryDefs.ERROR_TYPE_INFO,
                                    AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                                    AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                                    AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                        error.HandleError(true, false);
                        return;
                    }

                    // Each dropped file becomes its own control with its own fresh group id, so
                    // deleting one through OnControlDeleted leaves the others. All are placed at
                    // the same window-centre point, so several files land on top of each other.
                    String[] fileNames = (String[])e.Data.GetData(DataFormats.FileDrop);

                    if (fileNames.Length > 0)
                    {
                        foreach (string strArg in fileNames)
                        {
                            
                            guid = System.Guid.NewGuid().ToString();

                            // The file is loaded through a file stream with the arguments 400 and
                            // true. The control's size is then read back from the bitmap now
                            // inside it.
                            BitmapImage image = tools.GetBitmapImageFromDiskUsingFileStream(strArg, 400, true);

                            ucDraggableForApps uc = AddNewPointWithThisSpecification(string.Empty, guid, null, null, string.Empty);
                            uc.Image1.Source = image;

                            System.Drawing.Size theSize = bitmapOps.GetSizeOfBitmapInsideUcDraggable(uc);
                            // Sides below 30 are raised to 30, so every control is at least 30 by
                            // 30; a 12 by 80 image gives a 30 by 80 control.
                            if (theSize.Width < 30)
                            {
                                theSize.Width = 30;
                            }

                            if (theSize.Height < 30)
                            {
                                theSize.Height = 30;
                            }
                            uc.Width = theSize.Width;
                            uc.Height = theSize.Height;
                        }
                    }
                }
            }
            catch (Exception errDrop)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE,
                  AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_DETAILS,
                  errDrop.Message + AppDefs.NEWLINE + errDrop.StackTrace,
                  AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_TEXT);
                this.error.HandleError(true, false);
            }
        }

        /// <summary>
        /// Central factory for image controls. It creates one on canvasTop, wires its four events
        /// to this window and numbers it. It then records the segment type and group id, adds it to
        /// the canvas, positions it, and sets a 100 by 100 size that callers usually overwrite.
        /// </summary>
        public ucDraggableForApps AddNewPointWithThisSpecification(string segmentType, string pointGUID, int? positionX, int? positionY, string pathToImage)
        {
            ucDraggableForApps uc = new ucDraggableForApps(canvasTop);

            try
            {

                // These subscriptions make clicks, moves, duplicates and deletions reach this
                // window. DeleteTheseUCDraggables and CallCommand remove the same four handlers.
                uc.ControlMovedEvent += new EventHandler<EventArgs>(OnControlMoved);
                uc.ControlDeletedEvent += new EventHandler<EventArgs>(OnControlDeleted);
                uc.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
                uc.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);

                orderOfPoint++;

                // orderOfPoint rises before it is stored, so numbering starts at 1; the four
                // sample images get 1 to 4.
                uc.ObjectToStoreValue = orderOfPoint;

                uc.ObjectToStoreSecondValue = segmentType;
                uc.ObjectToStoreThirdValue = pointGUID;
                // The control joins the canvas before it is positioned.
                // CreateCopyControlAfterLoadingProject therefore runs on a control already on the
                // canvas.
                this.canvasTop.Children.Add(uc);

                uc.ReferenceToMainWindow = this;

                // A null coordinate puts the control's top-left corner at half the window's width
                // or height, ignoring the scroll offsets. Callers that want the visible centre add
                // the offsets themselves, as the clipboard paste does.
                if (positionX == null)
                {
                    Canvas.SetLeft(uc, (this.ActualWidth / 2));
                }
                else
                {
                    Canvas.SetLeft(uc, ((int)positionX));
                }

                if (positionY == null)
                {
                    Canvas.SetTop(uc, (this.ActualHeight / 2));
                }
                else
                {
                    Canvas.SetTop(uc, ((int)positionY));
                }
                                
                uc.Width = 100;
                uc.Height = 100;

                // A non-empty segment type turns off duplication on double click; every caller in
                // this window passes an empty one.
                if (!(segmentType.Equals(string.Empty)))
                {
                    uc.CanBeDuplicatedWhenDoubleClicked = false;
                }

                // Null is checked before Equals, so both null and empty leave ImagePathResources
                // unset.
                if (pathToImage != null && !pathToImage.Equals(string.Empty))
                {
                    uc.ImagePathResources = pathToImage;
                }

                // The copy control and rotation are set up last, after position and size are in
                // place.
                uc.CreateCopyControlAfterLoadingProject();
                uc.UpdateImageRotationBasedOnAngle();
            }
            catch (Exception errAddNew)
            {
                // Failures are reported, but the control is still returned. It may already be on
                // the canvas with only part of this setup applied, and callers go on configuring
                // it.
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT,
                  AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS,
                  AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS + errAddNew.Message + AppDefs.NEWLINE + errAddNew.StackTrace,
                  AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_TEXT);
                this.error.HandleError(true, false);
            }
            return uc;
        }

        public void Call_OnControlMoved(object source, EventArgs args)
        {            
        }

        private void OnControlMoved(object source, EventArgs args)
        {
        }

        /// <summary>
        /// Deletes every image control that shares the deleted control's group id, the control
        /// itself included. If two controls carry the same GUID, deleting either removes both.
        /// </summary>
        private void OnControlDeleted(object source, EventArgs args)
        {

            ucDraggableForApps deletedUserControl = (ucDraggableForApps)source;

            // The matching list is built first and deleted afterwards. Removing from
            // canvasTop.Children while looping over it would throw.
            List<ucDraggableForApps> allUCsInCanvas = GetListOfUcDraggablesInThisCanvas(this.canvasTop);
            string sourceGroupGuid = deletedUserControl.ObjectToStoreThirdValue.ToString();

            List<ucDraggableForApps> subListUC = new List<ucDraggableForApps>();

            foreach (ucDraggableForApps uc in allUCsInCanvas)
            {
                if (uc.ObjectToStoreThirdValue.Equals(sourceGroupGuid))
                {
                    subListUC.Add(uc);
                }
            }

            DeleteTheseUCDraggables(subListUC);
        }

        /// <summary>
        /// Fully detaches each control: closes its warper form, stops its timer, and drops the four
        /// handlers and its mouse listener, then takes it off the canvas. The list passed in must
        /// not be canvasTop.Children itself, since the loop removes from that collection.
        /// </summary>
        public void DeleteTheseUCDraggables(List<ucDraggableForApps> listToDelete)
        {
            foreach (ucDraggableForApps uc in listToDelete)
            {
                uc.HideImageWrapperWindowsForm(false);

                uc.StartStopTimerOfImageWarper(false);
                // Removing a new delegate works because delegates to the same method on the same
                // instance compare equal.
                uc.ControlMovedEvent -= new EventHandler<EventArgs>(OnControlMoved);
                uc.ControlDeletedEvent -= new EventHandler<EventArgs>(OnControlDeleted);
                uc.ControlWasClickedEvent -= new EventHandler<EventArgs>(OnControlWasClicked);
                uc.ControlWasDuplicatedEvent -= new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
                uc.RemoveListeningToMouseDownEventOfImageWarperWinForm();

                this.canvasTop.Children.Remove(uc);
                // The selection is cleared along with its control, so no later shortcut acts on a
                // removed control.
                if (uc.Equals(lastUcClicked))
                {
                    lastUcClicked = null;
                }
            }
        }

        /// <summary>
        /// A click focuses the window so keyboard shortcuts reach it, then makes the clicked
        /// control the selection.
        /// </summary>
        private void OnControlWasClicked(object source, EventArgs args)
        {
            if (!this.IsFocused)
            {
                this.Focus();
            }
            lastUcClicked = (ucDraggableForApps)source;
        }

        /// <summary>
        /// The control raising the duplicate event becomes the selection and gets click and
        /// duplicate handlers. Move and delete handlers are not added here.
        /// </summary>
        private void OnControlWasDuplicatedEvent(object source, EventArgs args)
        {
            lastUcClicked = (ucDraggableForApps)source;
            lastUcClicked.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
            lastUcClicked.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
        }

        /// <summary>
        /// Explicit interface member, reachable only through an InterfaceMainWindow reference. The
        /// cast throws if the argument is not an image control.
        /// </summary>
        void InterfaceMainWindow.SetLastUcClickedFromUcDraggableForApps(object ucToSetAsLastUcClicked)
        {
            this.lastUcClicked = (ucDraggableForApps)ucToSetAsLastUcClicked;
        }

        /// <summary>
        /// Returns a new list of the non-copy image controls, so callers can remove controls from
        /// the canvas while walking the list.
        /// </summary>
        public List<ucDraggableForApps> GetListOfUcDraggablesInThisCanvas(System.Windows.Controls.Canvas canvasToLookInto)
        {
            List<ucDraggableForApps> tmpResult = new List<ucDraggableForApps>();
            foreach (UIElement obj in canvasToLookInto.Children)
            {
                if (obj is ucDraggableForApps)
                {                   
                    if (!(((ucDraggableForApps)obj).IsCopyControl))
                    {
                        tmpResult.Add((ucDraggableForApps)obj);
                    }
                }
            }
            return tmpResult;
        }

        /// <summary>
        /// Moving over a control's picture makes that control the selection. A wrong type is
        /// ignored and the previous selection is kept.
        /// </summary>
        public void MouseMovedInPictureBox(Object mouseMovedInThisUcDraggableForApps)
        {
            try
            {
                this.lastUcClicked = (ucDraggableForApps)mouseMovedInThisUcDraggableForApps;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows a bold message above a control, fades it in ten steps, then removes it. Other
        /// calls can arrive while the fade runs, so the guard makes them return at once instead of
        /// stacking labels.
        /// </summary>
        public void ShowActionLabel(ucDraggableForApps uc, string message, int moveTop, int waitPeriod)
        {
            bool tookGuard = false;
            try
            {
                if (enterShowActionLabel == 1)
                {
                    enterShowActionLabel = 0;
                    tookGuard = true;

                    // When the context switch is off nothing is shown, but the guard is still
                    // taken and released.
                    if (AppCurrentContext.GetInstance().ShowActionLabel)
                    {
                        Label labActionText = new Label();

                        labActionText.FontWeight = FontWeights.Bold;
                        labActionText.FontFamily = new System.Windows.Media.FontFamily("Verdana");
                        labActionText.FontSize = 18;
                        this.canvasTop.Children.Add(labActionText);
                        // The label sits moveTop units above the control's top edge, aligned with
                        // its left edge.
                        Canvas.SetTop(labActionText, Canvas.GetTop(uc) - moveTop);
                        Canvas.SetLeft(labActionText, Canvas.GetLeft(uc));

                        labActionText.Content = message;
                        // One above the highest image or shape Z-index keeps the label drawn over
                        // every image.
                        Panel.SetZIndex(labActionText, GetHighestZIndex(this.canvasTop) + 1);

                        // Ten waits of waitPeriod each, with opacity falling 0.05 per step from
                        // 0.9 to 0.45; then the label is removed. Callers here pass 5, 10, 30 or
                        // 50.
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .9;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .85;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .80;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .75;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .70;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .65;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .60;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .55;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .50;
                        tools.DoEvents(waitPeriod);
                        labActionText.Opacity = .45;

                        this.canvasTop.Children.Remove(labActionText);
                    }
                    enterShowActionLabel = 1;
                }
            }
            catch
            {
                enterShowActionLabel = 1;
            }
            finally
            {
                // Only the call that took the guard frees it, also after a failure; a nested
                // call that returned at once leaves the running fade's guard in place.
                if (tookGuard)
                {
                    enterShowActionLabel = 1;
                }
            }
        }

        /// <summary>
        /// Returns the highest Z-index among image controls and shapes. With none present, or a
        /// null canvas, it returns -100000, so ShowActionLabel then uses -99999.
        /// </summary>
        public int GetHighestZIndex(Canvas parentCanvas)
        {
            int result = int.MinValue;
            int tmpInt;

            if (parentCanvas != null)
            {
                foreach (UIElement obj in parentCanvas.Children)
                {
                    if (obj is ucDraggableForApps || obj is System.Windows.Shapes.Shape)
                    {
                        tmpInt = Panel.GetZIndex(obj);
                        if (result < tmpInt)
                        {
                            result = tmpInt;
                        }
                    }
                }
            }

            if (result == int.MinValue)
            {
                result = -100000;
            }


            return result;
        }

        /// <summary>
        /// Only "DELETE", compared after upper-casing, paired with an image control, does anything
        /// here; any other command is ignored.
        /// </summary>
        public void CallCommand(string command, object obj)
        {            
            try
            {
                if (command.ToUpper().Equals("DELETE") && obj is ucDraggableForApps)
                {
                    ucDraggableForApps deletedUserControl = (ucDraggableForApps)obj;
                    // Teardown order matches DeleteTheseUCDraggables: form hidden, timer stopped,
                    // handlers and mouse listener removed. The lake effect is then switched off if
                    // it was on.
                    deletedUserControl.HideImageWrapperWindowsForm(false);

                    deletedUserControl.StartStopTimerOfImageWarper(false);
                    deletedUserControl.ControlMovedEvent -= new EventHandler<EventArgs>(OnControlMoved);
                    deletedUserControl.ControlDeletedEvent -= new EventHandler<EventArgs>(OnControlDeleted);
                    deletedUserControl.ControlWasClickedEvent -= new EventHandler<EventArgs>(OnControlWasClicked);
                    deletedUserControl.ControlWasDuplicatedEvent -= new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
                    deletedUserControl.RemoveListeningToMouseDownEventOfImageWarperWinForm();

                    if(deletedUserControl.EnableLakeEffect)
                    {
                        deletedUserControl.EnableLakeEffect = false;
                    }
                    
                    // Controls flagged IsPartOfMenu are only detached and stay on the canvas.
                    // Other controls also lose their coordinates image and copy control, leave
                    // both context queues, and have their image sources released through
                    // DisposeBitmapImage.
                    if (!deletedUserControl.IsPartOfMenu)
                    {
                        if (deletedUserControl.CoordinatesImageControl != null)
                        {
                            this.canvasTop.Children.Remove(deletedUserControl.CoordinatesImageControl);
                        }

                        if (deletedUserControl.CopyControl != null)
                        {
                            this.canvasTop.Children.Remove(deletedUserControl.CopyControl);
                        }

                        this.canvasTop.Children.Remove(deletedUserControl);
                        if (AppCurrentContext.GetInstance().BackgroundQueue.Contains(deletedUserControl))
                        {
                            AppCurrentContext.GetInstance().BackgroundQueue.Remove(deletedUserControl);
                        }
                        if (AppCurrentContext.GetInstance().NormalImageQueue.Contains(deletedUserControl))
                        {
                            AppCurrentContext.GetInstance().NormalImageQueue.Remove(deletedUserControl);
                        }
                        // The type check skips any source that is not a BitmapImage, and such
                        // sources are left alone.
                        if (deletedUserControl.Image1.Source != null && deletedUserControl.Image1.Source is BitmapImage)
                        {
                            BitmapImage bitImage = (BitmapImage)deletedUserControl.Image1.Source;
                            bitmapOps.DisposeBitmapImage(bitImage);
                        }

                        if (deletedUserControl.CopyOfImageSource != null && deletedUserControl.CopyOfImageSource is BitmapImage)
                        {
                            BitmapImage bitImage = (BitmapImage)deletedUserControl.CopyOfImageSource;
                            bitmapOps.DisposeBitmapImage(bitImage);
                        }
                    }                    
                }
            }
            catch (Exception)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY,
                  AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS,
                  AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS,
                  AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT);
                this.error.HandleError(true, false);
            }
        }

        /// <summary>
        /// Paste applies the same edition gates as Grid_Drop, then a 10-image cap for unlicensed
        /// use, then a clipboard check. Clipboard.GetImage only confirms that an image is there;
        /// the image placed on the canvas comes from AppClipboardManager.
        /// </summary>
        private void getImageFromClipboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper"))
                {
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
                    {
                        error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                                AppPrimaryDefs.ERROR_TYPE_INFO,
                                AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                                AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                                AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Image Warper Free"))
                {
                    error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE,
                               AppPrimaryDefs.ERROR_TYPE_INFO,
                               AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                               AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS,
                               AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                    error.HandleError(true, false);
                    return;
                }

                if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
                {
                    // With 10 or more non-copy images already on the canvas, the paste is refused,
                    // so an 11th image cannot be added this way.
                    if (GetDraggableControlsOnMainCanvas() >= 10)
                    {
                        this.error = new AppError(AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS,
                                AppPrimaryDefs.ERROR_TYPE_WARNING,
                                AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                                AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                                AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                        this.error.HandleError(true, false);
                        return;
                    }
                }

                    if (System.Windows.Clipboard.ContainsImage())
                    {                       
                        
                        BitmapSource source = System.Windows.Clipboard.GetImage();
                        if (source != null)
                        {
                            AppClipboardManager clm = new AppClipboardManager();
                            BitmapImage theBitmap = clm.GetGetImageFromClipboard();

                            guid = Guid.NewGuid().ToString();

                            // The control is created at the centre of the visible area, resized to
                            // the image, then moved left and up by half its size. Example:
                            // horizontal offset 1000, window 1600 wide, image 400 wide; created at
                            // 1800, then moved to 1600.
                            ucDraggableForApps uc = AddNewPointWithThisSpecification(string.Empty, guid, (int)(scrollViewer1.HorizontalOffset + (this.ActualWidth / 2)), (int)(scrollViewer1.VerticalOffset + (this.ActualHeight / 2)), string.Empty);

                            // Flips the border, so a pasted image starts with the opposite of a
                            // new control's default border state.
                            uc.ShowHideBorderForImage(!uc.IsImageBorderVisible);

                            uc.Image1.Source = theBitmap;

                            AppCanvasOperations canvOps = new AppCanvasOperations();
                            canvOps.SetUcDraggableToImageWidthAndHeight(uc);

                            Canvas.SetLeft(uc, (int)(scrollViewer1.HorizontalOffset + (this.ActualWidth / 2) - (uc.Width / 2)));
                            Canvas.SetTop(uc, (int)(scrollViewer1.VerticalOffset + (this.ActualHeight / 2) - (uc.Height / 2)));

                            // The copy control was placed at the first position, so it is moved to
                            // follow the re-centred control.
                            Canvas.SetLeft(uc.CopyControl, Canvas.GetLeft(uc));
                            Canvas.SetTop(uc.CopyControl, Canvas.GetTop(uc));

                            ShowActionLabel(uc, "Pasted From Clipboard!", 30, 50);
                        }
                        else
                        {
                            this.error = new AppError(AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                            AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                            AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT);
                            this.error.HandleError(true, false);
                        }                        
                    }
                    else
                    {
                        this.error = new AppError(AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                            AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS,
                            AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT);
                        this.error.HandleError(true, false);
                    }                
            }
            catch (Exception errFromC)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE,
                  AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_DETAILS,
                  errFromC.Message + AppDefs.NEWLINE + errFromC.StackTrace,
                  AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_TEXT);
                this.error.HandleError(true, false);
            }
        }

        /// <summary>
        /// The selected control handles SAVE_IMAGE_TO_CLIPBOARD itself; with no selection, nothing
        /// happens and no label is shown.
        /// </summary>
        public void Call_putImageInClipboard()
        {
            if (this.lastUcClicked != null)
            {
                this.lastUcClicked.CallCommand("SAVE_IMAGE_TO_CLIPBOARD", this.lastUcClicked);
                this.ShowActionLabel(lastUcClicked, "Copied To Clipboard!", 30, 50);
            }
        }

        #region INTERFACE IMPLEMENTATION

        /// <summary>
        /// Exposes the selection field directly. Setting it neither focuses the window nor touches
        /// any handlers.
        /// </summary>
        public ucDraggableForApps LastUcClicked
        {
            get 
            { 
                return lastUcClicked; 
            }
            set 
            { 
                lastUcClicked = value; 
            }
        }

        /// <summary>
        /// Wires controls created elsewhere to the same four handlers that
        /// AddNewPointWithThisSpecification uses, so they can be selected, duplicated and deleted
        /// the same way.
        /// </summary>
        public void AskMainWindowToRegisterToTheEventsOfThisUcDraggableForApps(ucDraggableForApps registerToEventsOfThisUC)
        {
            registerToEventsOfThisUC.ControlMovedEvent += new EventHandler<EventArgs>(OnControlMoved);
            registerToEventsOfThisUC.ControlDeletedEvent += new EventHandler<EventArgs>(OnControlDeleted);
            registerToEventsOfThisUC.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
            registerToEventsOfThisUC.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(OnControlWasDuplicatedEvent);
        }

        #endregion //INTERFACE IMPLEMENTATION

        /// <summary>
        /// Setting this only changes the stored value. Window_Closing hands it to the settings, and
        /// the layout reads it only in the constructor.
        /// </summary>
        public bool ShowTextsAtTheTop
        {
            get
            {
                return showTextsAtTheTop;
            }
            set
            {
                showTextsAtTheTop = value;
            }
        }

        /// <summary>
        /// Like ShowTextsAtTheTop, it is saved on closing and decides only at construction whether
        /// the sample images are added.
        /// </summary>
        public bool ShowInitialImagesAtTheTop
        {
            get
            {
                return showInitialImagesAtTheTop;
            }
            set
            {
                showInitialImagesAtTheTop = value;
            }
        }

        /// <summary>
        /// Read by PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps, so a
        /// change reaches a control only when that method next runs for it.
        /// </summary>
        public bool EnableUndoRedo
        {
            get
            {
                return enableUndoRedo;
            }
            set
            {
                enableUndoRedo = value;
            }
        }

        /// <summary>
        /// Copies the five settings into the local context singleton, then saves them. Any failure
        /// is swallowed and the close is never cancelled.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                AppLocalCurrentContext.GetInstance().ShowTextsAtTheTop = this.showTextsAtTheTop;
                AppLocalCurrentContext.GetInstance().ShowInitialImagesAtTheTop = this.showInitialImagesAtTheTop;
                AppLocalCurrentContext.GetInstance().EnableUndoRedo = this.enableUndoRedo;
                AppLocalCurrentContext.GetInstance().ImageWarperMode = this.imageWarperMode;
                AppLocalCurrentContext.GetInstance().InitialRadius = this.InitialRadius;
                

                AppSettingsOperations settops = new AppSettingsOperations();
                settops.SaveApplicationSettings();

            }
            catch
            {
            }           
        }

        /// <summary>
        /// Prepares canvasTop for a render. It removes canvas2 and four labels, then hides every
        /// other element that is neither an image control nor a shape. Each hidden element's prior
        /// visibility is recorded, so AddControlsFromCanvasAfterSaving can restore it; the two
        /// methods must be called as a pair.
        /// </summary>
        public ArrayList RemoveControlsFromCanvasBeforeSaving()
        {
            canvasTop.Children.Remove(canvas2);

            canvasTop.Children.Remove(this.label1);
            canvasTop.Children.Remove(this.label2);
            canvasTop.Children.Remove(this.label3);
            canvasTop.Children.Remove(this.label5);

            ArrayList tmpList = new ArrayList();
            foreach (object obj in canvasTop.Children)
            {
                // Elements are gathered into a list first and changed in a second loop, so
                // canvasTop.Children is not altered while it is being enumerated.
                if (obj is UIElement && !(obj is ucDraggableForApps) && !(obj is System.Windows.Shapes.Shape))
                {
                    AppGenericObject appGenObj = new AppGenericObject();
                    appGenObj.GenericObject1 = obj;
                    // The visibility is boxed into GenericObject2 before the element is set to
                    // Hidden.
                    appGenObj.GenericObject2 = ((UIElement)obj).Visibility;
                    
                    tmpList.Add(appGenObj);                   
                }
            }

            foreach (AppGenericObject appGenObj1 in tmpList)
            {
                if (appGenObj1.GenericObject1 is UIElement)
                {
                    ((UIElement)appGenObj1.GenericObject1).Visibility = Visibility.Hidden;
                }
                canvas1.Children.Remove((UIElement)appGenObj1.GenericObject1);
            }

            return tmpList;
        }

        /// <summary>
        /// Puts back what RemoveControlsFromCanvasBeforeSaving took away. The four labels and
        /// canvas2 are added unconditionally, so they must have been removed first; WPF rejects
        /// adding an element that already has a parent panel.
        /// </summary>
        public void AddControlsFromCanvasAfterSaving(ArrayList savedList)
        {
            this.canvasTop.Children.Add(this.label1);
                        this.canvasTop.Children.Add(this.label2);
                        this.canvasTop.Children.Add(this.label3);
        this.canvasTop.Children.Add(this.label5);
            // Re-added elements go to the end of Children, so among elements with equal Z-index
            // they now draw above the images.
            this.canvasTop.Children.Add(canvas2);

            foreach (AppGenericObject appGenObj in savedList)
            {
                // The Contains check avoids a second add, since hidden elements normally stay in
                // canvasTop.
                if (!(canvasTop.Children.Contains((UIElement)appGenObj.GenericObject1)))
                {
                    canvasTop.Children.Add((UIElement)appGenObj.GenericObject1);
                }

                // Visibility is restored only when the record actually holds a Visibility value.
                if (appGenObj.GenericObject1 is UIElement && appGenObj.GenericObject2 is Visibility)
                {
                    ((UIElement)appGenObj.GenericObject1).Visibility = (Visibility)appGenObj.GenericObject2;
                }
            }
        }

        /// <summary>
        /// Renders canvasTop with only images and shapes visible, then places the result on the
        /// canvas as a new image control sized to the render.
        /// </summary>
        public void GetImageOfCanvasOnlyFinalImagesIntoUC()
        {
            try
            {
                ArrayList savedList = RemoveControlsFromCanvasBeforeSaving();

                // Backgrounds are cleared before rendering, so empty areas of the render carry no
                // background; they are put back after the render.
                System.Windows.Media.Brush savedBackground1 = this.canvas1.Background;
                System.Windows.Media.Brush savedBackgroundTop = this.canvasTop.Background;
                this.canvas1.Background = null;
                this.canvasTop.Background = null;
                
                System.Windows.Media.Imaging.BitmapSource bitMap;
                try
                {
                    bitMap = bitmapOps.GetBitmapSourceBitmapFromVisual(this.canvasTop);
                }
                finally
                {
                    // The hidden UI is restored before the new control is added, so the render
                    // contains only the images that were already there; also when the render fails.
                    AddControlsFromCanvasAfterSaving(savedList);
                    this.canvas1.Background = savedBackground1;
                    this.canvasTop.Background = savedBackgroundTop;
                }

                // A null render adds nothing and shows no message.
                if (bitMap != null)
                {

                    guid = System.Guid.NewGuid().ToString();

                    // The new control gets a fresh group id and is placed at half the window's
                    // size, ignoring the scroll offsets.
                    ucDraggableForApps uc = AddNewPointWithThisSpecification(string.Empty, guid, null, null, string.Empty);

                    // Flips the border from a new control's default state, as the clipboard paste
                    // does.
                    uc.ShowHideBorderForImage(!uc.IsImageBorderVisible);

                    uc.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);

                    BitmapImage bitmapImg = bitmapOps.GetBitmapImageFromBitmapSource(bitMap);
                    uc.Image1.Source = bitmapImg;                 

                    // BitmapImage.Width and Height are in device-independent units, so the control
                    // matches the image's displayed size.
                    uc.Width = bitmapImg.Width;
                    uc.Height = bitmapImg.Height;

                    tools.DoEvents(5);
                }
            }
            catch (Exception errImage)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY,
                  AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS,
                  AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS + errImage.Message + AppDefs.NEWLINE + errImage.StackTrace,
                  AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT);
                this.error.HandleError(true, false);
            }
        }
                

        /// <summary>
        /// Removes every image control; the filter here has no IsCopyControl test, so copy controls
        /// go too. It then asks the garbage collector to run so released images are reclaimed
        /// sooner. Numbering restarts at 1 for the next control.
        /// </summary>
        private void clearEverything_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.orderOfPoint = 0;

                List<ucDraggableForApps> tmpList = new List<ucDraggableForApps>();

                foreach (UIElement obj in this.canvasTop.Children)
                {
                    if (obj is ucDraggableForApps)
                    {                        
                        tmpList.Add((ucDraggableForApps)obj);
                    }
                }

                DeleteTheseUCDraggables(tmpList);

                try
                {
                    GC.Collect();
                }
                catch
                {

                }

            }
            catch (Exception errC)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS,
                  AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS,
                  AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS + errC.Message + AppDefs.NEWLINE + errC.StackTrace,
                  AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_TEXT);
                this.error.HandleError(true, false);
            }
        }

        private void createImageFromCanvasFinalImages_Click(object sender, RoutedEventArgs e)
        {
            GetImageOfCanvasOnlyFinalImagesIntoUC();
        }

        private void helpMenu_Click(object sender, RoutedEventArgs e)
        {
            Help frmHelp = new Help();
            frmHelp.ShowDialog();
        }

        public short InitialRadius
        {
            get
            {
                return this.initialRadius;
            }
            set
            {
                this.initialRadius = value;
            }
        }

        public byte ImageWarperMode
        {
            get
            {
                return this.imageWarperMode;
            }
            set
            {
                this.imageWarperMode = value;
            }
        }

        /// <summary>
        /// Restores the constructor defaults: radius 30, mode 0, undo/redo on. Only undo/redo is
        /// pushed to existing controls now; mode and radius reach a control when Ctrl+W next shows
        /// its form.
        /// </summary>
        private void defaultImageWarperEffectSettings_Click(object sender, RoutedEventArgs e)
        {
            initialRadius = 30;
            imageWarperMode = 0;
            enableUndoRedo = true;
            List<ucDraggableForApps> listUc = GetListOfUcDraggablesInThisCanvas(canvasTop);
            foreach (ucDraggableForApps uc in listUc)
            {
                PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(uc);
            }
        }

        /// <summary>
        /// Saves the image of each image control to a chosen folder as BMP, JPG or PNG. Unlicensed
        /// sessions are stopped at the start with a warning.
        /// </summary>
        private void SaveAllImagesToAFolder(string fileTypeBMPJPGPNG)
        {
            try
            {
                if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
                {
                    this.error = new AppError(AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_DETAILS,
                            AppDefs.ERROR_GUI_PLEASE_REGISTER_THE_APPLICATION_TO_HAVE_ACCESS_TO_THIS_FUNCTIONALITY_TEXT);
                    this.error.HandleError(true, false);
                    return;
                }

                List<System.Windows.Controls.Image> listImage = new List<System.Windows.Controls.Image>();

                // Every image control whose Image1 has a source is collected, in canvas child
                // order.
                foreach (object obj in canvasTop.Children)
                {
                    if (obj is ucDraggableForApps)
                    {
                        ucDraggableForApps uc = (ucDraggableForApps)obj;
                        if (uc.Image1.Source != null)
                        {
                            if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty)))
                            {
                                if (listImage.Count >= 10)
                                {
                                    this.error = new AppError(AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES,
                                        AppPrimaryDefs.ERROR_TYPE_WARNING,
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_DETAILS,
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_DETAILS,
                                        AppDefs.ERROR_GUI_IN_TRIAL_MODE_YOU_CAN_SAVE_UP_TO_10_IMAGES_TEXT);
                                    this.error.HandleError(true, false);
                                    break;
                                }
                            }

                            listImage.Add(uc.Image1);
                        }
                    }
                }
                // With nothing to save, a warning is shown and no folder picker appears.
                if (listImage.Count == 0)
                {
                    this.error = new AppError(AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE,
                          AppPrimaryDefs.ERROR_TYPE_WARNING,
                          AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_DETAILS,
                          AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_DETAILS,
                          AppDefs.ERROR_GUI_THERE_ARE_NO_IMAGES_WHICH_YOU_CAN_SAVE_TEXT);
                    this.error.HandleError(true, false);
                    return;
                }
                else
                {
                    if (winFormsOps != null)
                    {
                        string folderPath = winFormsOps.BrowserForFolder(string.Empty);

                        // If the picker's result is not an existing folder, nothing is written and
                        // no message appears.
                        if (System.IO.Directory.Exists(folderPath))
                        {
                            int counter = 1;
                            foreach (System.Windows.Controls.Image img in listImage)
                            {
                                if (img.Source != null)
                                {
                                    // Each image is converted to a GDI+ bitmap for saving and
                                    // disposed once written.
                                    System.Drawing.Bitmap tmpBitmap = bitmapOps.GetBitmapFromImageSource(img.Source);

                                    if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                                    {                                        
                                        System.Drawing.Graphics tmpGraph = System.Drawing.Graphics.FromImage(tmpBitmap);
                                        tmpGraph.DrawString("Please register!", new System.Drawing.Font("Verdana", 18), System.Drawing.Brushes.Black, new System.Drawing.PointF(10, (tmpBitmap.Height / 2) - 15));
                                        tmpGraph.DrawString("Please register!", new System.Drawing.Font("Verdana", 18), System.Drawing.Brushes.Black, new System.Drawing.PointF((tmpBitmap.Width / 2) - 15, 15));
                                        tmpGraph.DrawString("Please register!", new System.Drawing.Font("Verdana", 18), System.Drawing.Brushes.Black, new System.Drawing.PointF((tmpBitmap.Width / 2) - 15, tmpBitmap.Height - 35));
                                        tmpGraph.DrawString("Please register!", new System.Drawing.Font("Verdana", 18), System.Drawing.Brushes.Black, new System.Drawing.PointF(tmpBitmap.Width - 190, (tmpBitmap.Height / 2)));
                                        tmpGraph.DrawLine(new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))), new System.Drawing.Point(0, 0), new System.Drawing.Point(tmpBitmap.Width, tmpBitmap.Height));
                                        tmpGraph.DrawLine(new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))), new System.Drawing.Point(tmpBitmap.Width, 0), new System.Drawing.Point(0, tmpBitmap.Height));
                                        tmpGraph.DrawLine(new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))), new System.Drawing.Point(tmpBitmap.Width / 2, 0), new System.Drawing.Point(tmpBitmap.Width / 2, tmpBitmap.Height));
                                        tmpGraph.DrawLine(new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, 255, 0, 0))), new System.Drawing.Point(0, tmpBitmap.Height / 2), new System.Drawing.Point(tmpBitmap.Width, tmpBitmap.Height / 2));

                                        tmpGraph.Dispose();
                                    }

                                    // File names are image1, image2 and so on, with the type
                                    // string as the extension. The counter skips names already
                                    // taken and is not advanced after a save, so the next image
                                    // finds that file and moves on. With image1.PNG present, the
                                    // first image becomes image2.PNG and the second image3.PNG.
                                    string actualFile = System.IO.Path.Combine(
                                        folderPath,
                                        "image" + counter.ToString() + "." + fileTypeBMPJPGPNG);

                                    while (System.IO.File.Exists(actualFile))
                                    {
                                        counter++;

                                        actualFile = System.IO.Path.Combine(
                                            folderPath,
                                                "image" + counter.ToString() + "." + fileTypeBMPJPGPNG);
                                    }

                                    // The type must be exactly "BMP", "JPG" or "PNG". Any other
                                    // string saves nothing, though the bitmap is still disposed.
                                    if (fileTypeBMPJPGPNG.Equals("BMP"))
                                    {
                                        tmpBitmap.Save(actualFile, System.Drawing.Imaging.ImageFormat.Bmp);
                                    }
                                    else if (fileTypeBMPJPGPNG.Equals("JPG"))
                                    {
                                        tmpBitmap.Save(actualFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    }
                                    else if (fileTypeBMPJPGPNG.Equals("PNG"))
                                    {
                                        tmpBitmap.Save(actualFile, System.Drawing.Imaging.ImageFormat.Png);
                                    }
                                    tmpBitmap.Dispose();
                                }
                            }
                            // The success message appears once, after the loop has written every
                            // file.
                            error = new AppError(AppDefs.ERROR_GUI_IMAGES_SAVED,
                                               AppPrimaryDefs.ERROR_TYPE_INFO,
                                               AppDefs.ERROR_GUI_IMAGES_SAVED_DETAILS,
                                               AppDefs.ERROR_GUI_IMAGES_SAVED_DETAILS,
                                               AppDefs.ERROR_GUI_IMAGES_SAVED_TEXT);
                            error.HandleError(true, false);
                        }
                    }
                }
            }
            catch (Exception errSaveImages)
            {
                this.error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER,
                                                AppDefs.ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_DETAILS,
                                                errSaveImages.Message + AppDefs.NEWLINE + errSaveImages.StackTrace,
                                                AppDefs.ERROR_GUI_COULD_NOT_SAVE_ALL_IMAGES_TO_THE_SPECIFIED_FOLDER_TEXT);
                this.error.HandleError(true, false);
            }
        }
        /// <summary>
        /// Each menu handler passes the upper-case type string, which both the file extension and
        /// the format choice use.
        /// </summary>
        private void saveImagesFromCanvasAsBMP_Click(object sender, RoutedEventArgs e)
        {
            SaveAllImagesToAFolder("BMP");
        }

        private void saveImagesFromCanvasAsJPG_Click(object sender, RoutedEventArgs e)
        {
            SaveAllImagesToAFolder("JPG");
        }

        private void saveImagesFromCanvasAsPNG_Click(object sender, RoutedEventArgs e)
        {
            SaveAllImagesToAFolder("PNG");
        }
    }
}
