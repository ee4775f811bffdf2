/*
 * Holds a Notify flag that both the ButtonClicked handler and NotificationsButtonCommand flip.
 * Each call inverts the current value.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Windows;

namespace PLM_CAD.Core.ViewModels
{
    public class NotificationsButtonViewModel : BindableBase
    {
        public NotificationsButtonViewModel()
        {

        }

        public void ButtonClicked(object sender, RoutedEventArgs e)
        {
            Notify = !Notify;
        }

        private bool notify;
        public bool Notify
        {
            get => notify;
            set => SetProperty(ref notify, value);
        }

        private DelegateCommand notificationsButtonCommand;
        /// <summary>
        /// Created on first read and cached afterwards; it can always execute.
        /// </summary>
        public DelegateCommand NotificationsButtonCommand => 
            notificationsButtonCommand ?? (notificationsButtonCommand = new DelegateCommand(ExecuteNotificationsButtonCommand, () => true));

        void ExecuteNotificationsButtonCommand()
        {
            Notify = !Notify;
        }
    }
}
