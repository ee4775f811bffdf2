using System.Windows;

namespace PLM_CAD.Core.Views.VariantsModal
{
    /// <summary>
    /// Variants dialog: one tab per document over the VariantsModalViewModel the modal factory sets.
    /// </summary>
    public partial class VariantsModalView : Window
    {
        public VariantsModalView()
        {
            InitializeComponent();
        }
    }
}
