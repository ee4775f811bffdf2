using System.Windows.Controls;

namespace PLM_CAD.Core.Views
{
    /// <summary>
    /// Interaction logic for LeftNavTopButtons.xaml
    /// </summary>
    public partial class LeftNavTopButtons : UserControl
    {
        /// <summary>
        /// Builds the visual tree from the XAML; this view has no code-behind logic beyond that.
        /// </summary>
        public LeftNavTopButtons()
        {
            InitializeComponent();
        }
    }
}
