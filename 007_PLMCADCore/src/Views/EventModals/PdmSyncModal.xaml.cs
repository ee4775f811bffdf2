/*
 * Modal that shows a message with the asterisk sound and returns the user's choice. Sync sets
 * DialogResult to true and Skip sets it to false, and ShowDialog hands that value back to the
 * caller. The window can be dragged with the left mouse button.
 */
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PLM_CAD.Core.Views.EventModals
{
    public partial class PdmSyncModal : Window
    {
        public ScaleTransform ScaleTransform { get; set; } = new ScaleTransform(1, 1);

        public PdmSyncModal(string message)
        {
            InitializeComponent();

            MessageText.Text = message;

            SystemSounds.Asterisk.Play();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ButtonSkip_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult requires that the window was opened with ShowDialog.
            this.DialogResult = false;
            this.Close();
        }

        private void ButtonSync_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
