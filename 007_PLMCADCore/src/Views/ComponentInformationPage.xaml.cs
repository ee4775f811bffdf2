/*
 * Code-behind for a UserControl whose only logic is building its markup-defined content when
 * constructed.
 */
using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for ComponentInformationPage.xaml
    /// </summary>
    public partial class ComponentInformationPage : UserControl
    {
        public ComponentInformationPage()
        {
            InitializeComponent();
        }
    }
}
