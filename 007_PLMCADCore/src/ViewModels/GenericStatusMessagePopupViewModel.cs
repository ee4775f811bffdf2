/*
 * A view model for a status popup. The icon, title and message are fixed when it is built and
 * cannot change afterwards. It also exposes a command that a view can bind to close the popup.
 */
using Prism.Commands;
using PLM_CAD.Core.Enums;
using System.Windows.Input;

namespace PLM_CAD.Core.ViewModels
{
    public class GenericStatusMessagePopupViewModel
    {
        private DelegateCommand closeGenericStatusMessagePopupCommand;

        public GenericStatusMessagePopupViewModel(WindowIconState windowIconState, string windowTitle, string windowMessage)
        {
            this.WindowIcon = windowIconState;
            this.WindowTitle = windowTitle;
            this.WindowMessage = windowMessage;
        }

        public WindowIconState WindowIcon { get; }
        public string WindowTitle { get; }
        public string WindowMessage { get; }

        /// <summary>
        /// The command is created on the first read and stored, so every later read returns the
        /// same instance.
        /// </summary>
        public ICommand CloseGenericStatusMessagePopupCommand => this.closeGenericStatusMessagePopupCommand ??= new DelegateCommand(this.CloseGenericStatusMessagePopup);

        private void CloseGenericStatusMessagePopup()
        {
        }
    }
}
