namespace AppObjectsAndFunctions
{
    public class AppCanvasOperations
    {
        /// <summary>
        /// Gives the control its picture's pixel size. Nothing happens without a control or a
        /// picture.
        /// </summary>
        public void SetUcDraggableToImageWidthAndHeight(ucDraggableForApps uc)
        {
            if (uc == null || uc.Image1.Source == null)
            {
                return;
            }
            System.Drawing.Size size = new AppBitmapOperations().GetSizeOfBitmapInsideUcDraggable(uc);
            uc.Width = size.Width;
            uc.Height = size.Height;
        }
    }
}
