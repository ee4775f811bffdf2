using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for Library.xaml
    /// </summary>
    public partial class Library : UserControl
    {
        public Library()
        {
            // Loads the XAML-defined library grid; named elements exist only after this.
            InitializeComponent();
        }
    }
}
