using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace AppObjectsAndFunctions
{
    /// <summary>
    /// A picture on the canvas that the user selects, drags, duplicates and warps.
    /// </summary>
    public partial class ucDraggableForApps : UserControl
    {
        private Canvas parentCanvas;
        private bool isDragging;
        private Point dragStartMouse;
        private double dragStartLeft;
        private double dragStartTop;
        private double angle = 0;
        private string imagePathResources;

        private frmImageWarper imageWarperForm;
        private byte imageWarperMode;
        private short imageWarperInitialRadius = 30;
        private bool enableUndoRedo = true;
        private bool isAppRegistered;

        public event EventHandler<EventArgs> ControlMovedEvent;
        public event EventHandler<EventArgs> ControlDeletedEvent;
        public event EventHandler<EventArgs> ControlWasClickedEvent;
        public event EventHandler<EventArgs> ControlWasDuplicatedEvent;

        public object ObjectToStoreValue { get; set; }
        public object ObjectToStoreSecondValue { get; set; }
        public object ObjectToStoreThirdValue { get; set; }
        public InterfaceMainWindow ReferenceToMainWindow { get; set; }
        public bool CanBeDuplicatedWhenDoubleClicked { get; set; } = true;
        public bool CanBeDeletedFromKey { get; set; } = true;
        public bool IsCopyControl { get; set; }
        public bool IsPartOfMenu { get; set; }
        public bool EnableLakeEffect { get; set; }
        public UIElement CoordinatesImageControl { get; set; }
        /// <summary>
        /// Opacity in percent.
        /// </summary>
        public int SavedOpacity { get; set; } = 100;
        /// <summary>
        /// Lets the warper's radius grow past 200 without a licence.
        /// </summary>
        public bool AllowSizeHigherThan200ForTrial { get; set; }
        public bool IsImageBorderVisible { get; private set; }
        /// <summary>
        /// The hidden control under this one, made by CreateCopyControlAfterLoadingProject.
        /// </summary>
        public ucDraggableForApps CopyControl { get; private set; }
        /// <summary>
        /// The picture as it was loaded, before any warp or text.
        /// </summary>
        public ImageSource CopyOfImageSource { get; set; }
        /// <summary>
        /// True while the warper form is open over this control.
        /// </summary>
        public bool EnableImageWarperEffect { get; private set; }

        public ucDraggableForApps(Canvas parentCanvas)
        {
            InitializeComponent();
            this.parentCanvas = parentCanvas;
        }

        /// <summary>
        /// Loads a picture of the WPFAnimatedWaterEffectResources assembly, such as
        /// "images/tulip-634023_640.jpg", into Image1 and CopyOfImageSource.
        /// </summary>
        public string ImagePathResources
        {
            get
            {
                return imagePathResources;
            }
            set
            {
                imagePathResources = value;
                BitmapImage image = new BitmapImage(new Uri("pack://application:,,,/WPFAnimatedWaterEffectResources;component/" + value));
                Image1.Source = image;
                CopyOfImageSource = image;
            }
        }

        #region MOUSE
        /// <summary>
        /// A click selects the control and starts a drag; a double-click duplicates it.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if (CanBeDuplicatedWhenDoubleClicked)
                {
                    Duplicate();
                }
                return;
            }

            ControlWasClickedEvent?.Invoke(this, EventArgs.Empty);

            isDragging = true;
            dragStartMouse = e.GetPosition(parentCanvas);
            dragStartLeft = Canvas.GetLeft(this);
            dragStartTop = Canvas.GetTop(this);
            CaptureMouse();
        }

        /// <summary>
        /// While dragging, the control and its copy follow the mouse.
        /// </summary>
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!isDragging)
            {
                return;
            }
            Point position = e.GetPosition(parentCanvas);
            Canvas.SetLeft(this, dragStartLeft + position.X - dragStartMouse.X);
            Canvas.SetTop(this, dragStartTop + position.Y - dragStartMouse.Y);
            if (CopyControl != null)
            {
                Canvas.SetLeft(CopyControl, Canvas.GetLeft(this));
                Canvas.SetTop(CopyControl, Canvas.GetTop(this));
            }
            ControlMovedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isDragging = false;
            ReleaseMouseCapture();
        }

        /// <summary>
        /// Places a copy of this control 20 px right and down, and hands it on through
        /// ControlWasDuplicatedEvent.
        /// </summary>
        private void Duplicate()
        {
            ucDraggableForApps duplicate = new ucDraggableForApps(parentCanvas);
            duplicate.Image1.Source = Image1.Source;
            duplicate.CopyOfImageSource = CopyOfImageSource;
            duplicate.Width = Width;
            duplicate.Height = Height;
            duplicate.ObjectToStoreValue = ObjectToStoreValue;
            duplicate.ObjectToStoreSecondValue = ObjectToStoreSecondValue;
            duplicate.ObjectToStoreThirdValue = ObjectToStoreThirdValue;
            duplicate.ReferenceToMainWindow = ReferenceToMainWindow;
            duplicate.AllowSizeHigherThan200ForTrial = AllowSizeHigherThan200ForTrial;
            duplicate.isAppRegistered = isAppRegistered;

            parentCanvas.Children.Add(duplicate);
            Canvas.SetLeft(duplicate, Canvas.GetLeft(this) + 20);
            Canvas.SetTop(duplicate, Canvas.GetTop(this) + 20);
            duplicate.CreateCopyControlAfterLoadingProject();

            ControlWasDuplicatedEvent?.Invoke(duplicate, EventArgs.Empty);
        }
        #endregion // MOUSE

        public void ShowHideBorderForImage(bool show)
        {
            border1.BorderThickness = new Thickness(show ? 1 : 0);
            IsImageBorderVisible = show;
        }

        /// <summary>
        /// Makes CopyControl: the same picture at the same place, just under this control and
        /// hidden.
        /// </summary>
        public void CreateCopyControlAfterLoadingProject()
        {
            CopyControl = new ucDraggableForApps(parentCanvas);
            CopyControl.IsCopyControl = true;
            CopyControl.CanBeDeletedFromKey = false;
            CopyControl.CanBeDuplicatedWhenDoubleClicked = false;
            CopyControl.Image1.Source = Image1.Source;
            CopyControl.Width = Width;
            CopyControl.Height = Height;
            CopyControl.Visibility = Visibility.Hidden;
            parentCanvas.Children.Insert(parentCanvas.Children.IndexOf(this), CopyControl);
            Canvas.SetLeft(CopyControl, Canvas.GetLeft(this));
            Canvas.SetTop(CopyControl, Canvas.GetTop(this));
        }

        /// <summary>
        /// Turns the picture by the control's angle around its centre.
        /// </summary>
        public void UpdateImageRotationBasedOnAngle()
        {
            Image1.RenderTransformOrigin = new Point(0.5, 0.5);
            Image1.RenderTransform = new RotateTransform(angle);
        }

        /// <summary>
        /// Asks for a text and draws it onto the picture. An empty answer changes nothing.
        /// </summary>
        public void Call_WriteSomething()
        {
            string text = Microsoft.VisualBasic.Interaction.InputBox("Text to write on the image:", "Write", string.Empty);
            if (text.Equals(string.Empty))
            {
                return;
            }
            AppBitmapOperations bitmapOps = new AppBitmapOperations();
            using (System.Drawing.Bitmap bitmap = bitmapOps.GetBitmapFromImageSource(Image1.Source))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                using (System.Drawing.Font font = new System.Drawing.Font("Verdana", 18))
                {
                    graphics.DrawString(text, font, System.Drawing.Brushes.Black, new System.Drawing.PointF(10, 10));
                }
                Image1.Source = bitmapOps.GetBitmapImageFromBitmap(bitmap);
            }
        }

        /// <summary>
        /// "SAVE_IMAGE_TO_CLIPBOARD" puts the picture on the clipboard; other commands are ignored.
        /// </summary>
        public void CallCommand(string command, object obj)
        {
            if (command.Equals("SAVE_IMAGE_TO_CLIPBOARD") && Image1.Source is BitmapSource)
            {
                Clipboard.SetImage((BitmapSource)Image1.Source);
            }
        }

        #region IMAGE WARPER
        public void SetCustomImageWarperModeForImageWarperEffect(byte mode)
        {
            imageWarperMode = mode;
            if (imageWarperForm != null)
            {
                imageWarperForm.Warper.Mode = mode;
            }
        }

        public void SetCustomImageWarperInitialRadiusForImageWarperEffect(short radius)
        {
            imageWarperInitialRadius = radius;
            if (imageWarperForm != null)
            {
                imageWarperForm.Warper.Radius = radius;
            }
        }

        public void SetCustomEnableUndoRedo(bool enable)
        {
            enableUndoRedo = enable;
            if (imageWarperForm != null)
            {
                imageWarperForm.Warper.EnableUndoRedo = enable;
            }
        }

        public void SetCustomIsAppRegisteredForImageWarperEffect(bool registered)
        {
            isAppRegistered = registered;
            if (imageWarperForm != null)
            {
                imageWarperForm.IsAppRegistered = registered;
            }
        }

        /// <summary>
        /// Opens the warper form over the control with the current picture, or with the picture
        /// as loaded when fromCopyOfImageSource is true (a picture that was not loaded from the
        /// resources has no such copy and starts from the current one).
        /// </summary>
        public void ShowImageWrapperWindowsForm(bool fromCopyOfImageSource)
        {
            ImageSource source = fromCopyOfImageSource && CopyOfImageSource != null ? CopyOfImageSource : Image1.Source;
            imageWarperForm = new frmImageWarper(new AppBitmapOperations().GetBitmapFromImageSource(source), this);
            imageWarperForm.Warper.Mode = imageWarperMode;
            imageWarperForm.Warper.Radius = imageWarperInitialRadius;
            imageWarperForm.Warper.EnableUndoRedo = enableUndoRedo;
            imageWarperForm.IsAppRegistered = isAppRegistered;
            imageWarperForm.timer1.Tick += ImageWarperTimer_Tick;
            imageWarperForm.pictureBox1.MouseDown += ImageWarperForm_MouseDown;
            PlaceImageWarperFormOverControl();
            imageWarperForm.Show();
            StartStopTimerOfImageWarper(true);
            EnableImageWarperEffect = true;
        }

        /// <summary>
        /// Closes the warper form; when applyToImage is true the warped picture is kept.
        /// </summary>
        public void HideImageWrapperWindowsForm(bool applyToImage)
        {
            if (imageWarperForm == null)
            {
                return;
            }
            if (applyToImage)
            {
                Image1.Source = new AppBitmapOperations().GetBitmapImageFromBitmap(imageWarperForm.WorkingBitmap);
            }
            StartStopTimerOfImageWarper(false);
            imageWarperForm.Close();
            imageWarperForm = null;
            EnableImageWarperEffect = false;
        }

        public bool IsImageWrapperWindowsFormVisible()
        {
            return imageWarperForm != null && imageWarperForm.Visible;
        }

        public void StartStopTimerOfImageWarper(bool start)
        {
            if (imageWarperForm != null)
            {
                imageWarperForm.timer1.Enabled = start;
            }
        }

        public void RemoveListeningToMouseDownEventOfImageWarperWinForm()
        {
            if (imageWarperForm != null)
            {
                imageWarperForm.pictureBox1.MouseDown -= ImageWarperForm_MouseDown;
            }
        }

        public void UndoLastImageForImageWarperEffect()
        {
            if (imageWarperForm != null)
            {
                imageWarperForm.Warper.Undo();
                imageWarperForm.ShowWarperPixels();
            }
        }

        public void RedoLastImageForImageWarperEffect()
        {
            if (imageWarperForm != null)
            {
                imageWarperForm.Warper.Redo();
                imageWarperForm.ShowWarperPixels();
            }
        }

        /// <summary>
        /// A click in the warper form selects this control.
        /// </summary>
        private void ImageWarperForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (ReferenceToMainWindow != null)
            {
                ReferenceToMainWindow.SetLastUcClickedFromUcDraggableForApps(this);
            }
        }

        private void ImageWarperTimer_Tick(object sender, EventArgs e)
        {
            PlaceImageWarperFormOverControl();
        }

        /// <summary>
        /// Puts the form over the control at its rendered size, in device pixels.
        /// </summary>
        private void PlaceImageWarperFormOverControl()
        {
            Point topLeft = PointToScreen(new Point(0, 0));
            Point bottomRight = PointToScreen(new Point(ActualWidth, ActualHeight));
            imageWarperForm.Bounds = new System.Drawing.Rectangle((int)topLeft.X, (int)topLeft.Y,
                (int)(bottomRight.X - topLeft.X), (int)(bottomRight.Y - topLeft.Y));
        }
        #endregion // IMAGE WARPER
    }
}
