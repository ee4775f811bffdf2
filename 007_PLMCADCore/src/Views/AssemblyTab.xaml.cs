using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The assembly tab: the tree's buttons, the component tree and the data card of the selected component.
    /// </summary>
    public partial class AssemblyTab : UserControl
    {
        public AssemblyTab()
        {
            InitializeComponent();
        }
    }
}
