using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The library tab: its state messages and the region that shows the configuration grid.
    /// </summary>
    public partial class GridAssemblyTab : UserControl
    {
        public GridAssemblyTab()
        {
            InitializeComponent();
        }
    }
}
