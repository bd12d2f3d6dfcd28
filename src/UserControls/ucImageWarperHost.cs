using System.Windows.Controls;

namespace ImageWarperManaged.UserControls
{
    /// <summary>
    /// A host area for the image warper. MainWindow creates and sizes it when the sample images
    /// are shown.
    /// </summary>
    public class ucImageWarperHost : UserControl
    {
    }
}
