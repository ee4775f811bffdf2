/*
 * Progress window whose message can be replaced while it is shown. It can be dragged with the left
 * mouse button and is kept above its owner by toggling Topmost when activation changes.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace PLM_CAD.Core.Views.EventModals
{
    public partial class ProgressModal : Window
    {
        public ProgressModal(string message)
        {
            InitializeComponent();

            MessageText.Text = message;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        public void UpdateMessage(string message)
        {
            // Dispatcher.Invoke moves the update onto the UI thread, so worker threads can call
            // this method; the caller waits until the update is applied.
            this.Dispatcher.Invoke(() => MessageText.Text = message);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Stay on top of our parent window... but not other apps.
            if (( Owner != null ) && ( Owner.IsActive ))
            {
                Topmost = true;
            }
        }

        protected override void OnDeactivated(EventArgs e)
        {
            base.OnDeactivated(e);

            // Clears Topmost once both this window and its owner are inactive, so other
            // applications can cover it.
            if (( Owner != null ) && ( !Owner.IsActive ))
            {
                Topmost = false;
            }
        }
    }
}
