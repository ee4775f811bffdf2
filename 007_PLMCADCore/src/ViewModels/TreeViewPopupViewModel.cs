/*
 * Holds the bindable state of a popup dialog: title, message, icon, progress bar and two optional
 * buttons. UpdateDialog fills all of it from attributes attached to a SyncStateDialogs_e value,
 * using the attribute classes declared alongside. Each button's label comes from the
 * DescriptionAttribute on its ButtonContent value. StatusCheckCommand only hides the popup, by
 * setting Visible to false.
 */
using NLog;
using PLM_CAD.Core.Helpers;
using Prism.Commands;
using System;
using System.ComponentModel;

namespace PLM_CAD.Core.ViewModels
{


    public class TreeViewPopupViewModel : ViewModelBase
    {
        public TreeViewPopupViewModel()
        {
            // The command has no other effect and can always run.
            StatusCheckCommand = new DelegateCommand(
                    execute: () =>
                    {

                        Visible = false;
                    },
                    canExecute: () => true
                );
            Logger = LogManager.GetCurrentClassLogger();
        }

        private DelegateCommand statusCheckCommand;
        public DelegateCommand StatusCheckCommand
        {
            get { return statusCheckCommand; }
            set { SetProperty(ref statusCheckCommand, value); }
        }

        private bool progressBarVisible;

        public bool ProgressBarVisible
        {
            get { return progressBarVisible; }
            set { SetProperty(ref progressBarVisible, value); }
        }


        private bool visible;

        public bool Visible
        {
            get { return visible; }
            set { SetProperty(ref visible, value); }
        }

        private string title;

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        private string message;

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        private Icon icon;

        public Icon Icon
        {
            get { return icon; }
            set { SetProperty(ref icon, value); }
        }

        private bool isBusy;

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        private string leftButtonContent;

        public string LeftButtonContent
        {
            get { return leftButtonContent; }
            set { SetProperty(ref leftButtonContent, value); }
        }


        private string rightButtonContent;

        public string RightButtonContent
        {
            get { return rightButtonContent; }
            set { SetProperty(ref rightButtonContent, value); }
        }

        private bool leftButtonVisible;

        public bool LeftButtonVisible
        {
            get { return leftButtonVisible; }
            set { SetProperty(ref leftButtonVisible, value); }
        }


        private bool rightButtonVisible;

        public bool RightButtonVisible
        {
            get { return rightButtonVisible; }
            set { SetProperty(ref rightButtonVisible, value); }
        }




        /// <summary>
        /// Reads a member from each attribute result directly, so it relies on the dialog value
        /// carrying Message, Title, Icon, ProgressBar and Buttons attributes.
        /// </summary>
        public void UpdateDialog(SyncStateDialogs_e dialog)
        {
            this.Message = EnumHelper.GetAttribute<MessageAttribute>(dialog).Message;
            this.Title = EnumHelper.GetAttribute<TitleAttribute>(dialog).Title;
            this.Icon = EnumHelper.GetAttribute<IconAttribute>(dialog).Icon;
            this.ProgressBarVisible = EnumHelper.GetAttribute<ProgressBarAttribute>(dialog).Visible;

            // Buttons are positional: index 1 of Names and Visible drives the right button and
            // index 0 the left, so both arrays need at least two entries or the indexing throws.
            // For names {A, B} with visibility {false, true}, the left button gets A's description
            // and is hidden, while the right gets B's and is shown.
            ButtonContent buttonContent = EnumHelper.GetAttribute<ButtonsAttribute>(dialog).Names[1];
            this.RightButtonContent = EnumHelper.GetAttribute<DescriptionAttribute>(buttonContent).Description;
            this.RightButtonVisible = EnumHelper.GetAttribute<ButtonsAttribute>(dialog).Visible[1];

            ButtonContent buttonContent0 = EnumHelper.GetAttribute<ButtonsAttribute>(dialog).Names[0];
            this.LeftButtonContent = EnumHelper.GetAttribute<DescriptionAttribute>(buttonContent0).Description;
            this.LeftButtonVisible = EnumHelper.GetAttribute<ButtonsAttribute>(dialog).Visible[0];
        }
    }

    /// <summary>
    /// Supplies the text UpdateDialog copies into Title.
    /// </summary>
    public class TitleAttribute : Attribute
    {
        public string Title { get; set; }
        public TitleAttribute(string title)
        {
            this.Title = title;
        }
    }

    /// <summary>
    /// Supplies the body text UpdateDialog copies into Message.
    /// </summary>
    public class MessageAttribute : Attribute
    {
        public string Message { get; set; }
        public MessageAttribute(string message)
        {
            this.Message = message;
        }
    }

    /// <summary>
    /// Carries the Icon value UpdateDialog copies into the dialog.
    /// </summary>
    public class IconAttribute : Attribute
    {
        public Icon Icon { get; set; }
        public IconAttribute(Icon icon)
        {
            this.Icon = icon;
        }
    }

    /// <summary>
    /// Names and Visible are parallel arrays read by position, index 0 for the left button and
    /// index 1 for the right. The constructor stores them as given, without checking their lengths.
    /// </summary>
    public class ButtonsAttribute : Attribute
    {
        public bool[] Visible { get; set; }
        public ButtonContent[] Names { get; set; }
        public ButtonsAttribute(ButtonContent[] names, bool[] visible)
        {
            this.Names = names;
            this.Visible = visible;
        }
    }

    /// <summary>
    /// Decides whether UpdateDialog shows the progress bar.
    /// </summary>
    public class ProgressBarAttribute : Attribute
    {
        public bool Visible { get; set; }
        public ProgressBarAttribute(bool visible)
        {
            this.Visible = visible;
        }
    }
}
