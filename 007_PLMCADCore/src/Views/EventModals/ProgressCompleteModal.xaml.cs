/*
 * Completion modal that shows the given message, plays the asterisk system sound, can be dragged
 * with the left button, and closes when OK is clicked.
 */
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace PLM_CAD.Core.Views.EventModals
{
    public partial class ProgressCompleteModal : Window
    {
        public ProgressCompleteModal(string message)
        {
            InitializeComponent();

            MessageText.Text = message;

            SystemSounds.Asterisk.Play();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult, so ShowDialog returns false.
            Close();
        }
    }
}
