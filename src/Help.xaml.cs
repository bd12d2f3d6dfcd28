using System.Windows;
using AppObjectsAndFunctions;

namespace ImageWarperManaged
{
    /// <summary>
    /// Interaction logic for Help.xaml
    /// </summary>
    public partial class Help : Window
    {
        public Help()
        {
            InitializeComponent();
            Icon = AppPrimaryDefs.ICON;
        }
    }
}
