using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// The Part, Assembly and Library tabs and the panes they show; its view model is the shared tab state.
    /// </summary>
    public partial class MainViewTabControl : UserControl
    {
        public MainViewTabControl()
        {
            InitializeComponent();
        }
    }
}
