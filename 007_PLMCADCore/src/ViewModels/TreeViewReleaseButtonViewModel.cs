/*
 * Drives the release popup, which uses this view model as its own data context, so the form's
 * fields and commands bind here directly. Opening sets ReleaseModalVisibility and shows a modal,
 * topmost ReleasePopup, whose Closed event calls the close handler. EnableReleaseButton is
 * recomputed whenever ReleaseName or AllowRelease is set. The two attach commands turn
 * checkbox-style bool? parameters into plain flags. If opening fails, the error is logged, the
 * window is closed if still active, and the exception is rethrown wrapped.
 */
using Cynovia.GraphQl.Client;
using NLog;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.Views;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewReleaseButtonViewModel : BindableBase
    {
        private ReleasePopup releasePopup;

        /// <summary>
        /// Starts empty; replacing it through the ReleaseItems setter raises change notification.
        /// </summary>
        private ObservableCollection<IComponent> releaseItems = new ObservableCollection<IComponent>();

        private IComponent selectedRow;

        private bool releaseModalVisibility;

        private bool allSyncedBtn;
        private bool attachProductionDocuments;

        private string releaseName;

        private DelegateCommand<bool?> attachDocumentsCommand;
        private DelegateCommand<bool?> attachProductionDocumentsCommand;
        private bool areDocumentsAttached = false;
        private DelegateCommand openReleaseModalCommand;
        private DelegateCommand<bool?> closeReleaseModalCommand;

        protected ILogger Logger { get; set; }

        private bool isReleaseButtonEnabled = true;
        private bool enableReleaseButton = true;
        private bool allowRelease = true;

        public TreeViewReleaseButtonViewModel()
        {
            Logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Unlike the other properties, setting this raises no change notification.
        /// </summary>
        public IComponent SelectedRow
        {
            get { return this.selectedRow; }
            set { this.selectedRow = value; }
        }

        /// <summary>
        /// Collection of all items to be displayed for release
        /// </summary>
        public ObservableCollection<IComponent> ReleaseItems
        {
            get { return this.releaseItems; }
            set { SetProperty(ref releaseItems, value); }
        }

        public bool IsReleaseButtonEnabled
        {
            get => this.isReleaseButtonEnabled;
            set => SetProperty(ref this.isReleaseButtonEnabled, value);
        }

        public bool ReleaseModalVisibility
        {
            get { return releaseModalVisibility; }
            set { SetProperty(ref releaseModalVisibility, value); }
        }

        public bool AllSyncedBtn
        {
            get => allSyncedBtn;
            set => SetProperty(ref allSyncedBtn, value);
        }

        public bool AttachProductionDocuments
        {
            get => attachProductionDocuments;
            set => SetProperty(ref attachProductionDocuments, value);
        }

        public bool EnableReleaseButton
        {
            get { return enableReleaseButton; }
            set { SetProperty(ref enableReleaseButton, value); }
        }
        /// <summary>
        /// SetProperty runs first, so the check below reads the new name. The release button needs
        /// AllowRelease plus a non-empty name: "R1" with AllowRelease true enables it, while null
        /// or "" disables it.
        /// </summary>
        public string ReleaseName
        {
            get { return releaseName; }
            set
            {
                SetProperty(ref releaseName, value);

                if (AllowRelease && ReleaseName != null && ReleaseName.Length > 0)
                {
                    EnableReleaseButton = true;
                }
                else
                {
                    EnableReleaseButton = false;
                }
            }
        }

        /// <summary>
        /// Applies the same rule as ReleaseName, so EnableReleaseButton stays consistent with both
        /// values whichever one changes. Setting AllowRelease to false disables the button whatever
        /// the name.
        /// </summary>
        public bool AllowRelease
        {
            get { return allowRelease; }
            set
            {
                SetProperty(ref allowRelease, value);

                if (AllowRelease && ReleaseName != null && ReleaseName.Length > 0)
                {
                    EnableReleaseButton = true;
                }
                else
                {
                    EnableReleaseButton = false;
                }
            }
        }

        public DelegateCommand<bool?> AttachDocumentsCommand
        {
            get
            {
                return attachDocumentsCommand ?? (attachDocumentsCommand = new DelegateCommand<bool?>(ExecuteAttachDocumentsCommand, param => { return true; }));
            }
        }

        /// <summary>
        /// Null from an indeterminate checkbox counts as false, as does false itself; only true
        /// attaches.
        /// </summary>
        private void ExecuteAttachDocumentsCommand(bool? parameter)
        {
            AreDocumentsAttached = parameter == true;
        }

        public DelegateCommand<bool?> AttachProductionDocumentsCommand
        {
            get
            {
                return attachProductionDocumentsCommand ?? (attachProductionDocumentsCommand = new DelegateCommand<bool?>(ExecuteAttachProductionDocumentsCommand, param => { return true; }));
            }
        }

        /// <summary>
        /// Same mapping as ExecuteAttachDocumentsCommand: only true sets AttachProductionDocuments.
        /// </summary>
        private void ExecuteAttachProductionDocumentsCommand(bool? parameter)
        {
            AttachProductionDocuments = parameter == true;
        }

        public bool AreDocumentsAttached
        {
            get => areDocumentsAttached;
            set => SetProperty(ref areDocumentsAttached, value);
        }

        public DelegateCommand OpenReleaseModalCommand
        {
            get
            {
                return openReleaseModalCommand ?? (openReleaseModalCommand = new DelegateCommand(ExecuteOpenReleaseModalCommand, () => { return true; }));
            }
        }

        private void ExecuteOpenReleaseModalCommand()
        {
            try
            {
                // Set before the popup opens, so the flag is true while the modal dialog is shown;
                // this class resets it only when opening throws.
                ReleaseModalVisibility = true;
                OpenReleasepopup();

            }
            catch (Exception e)
            {
                ReleaseModalVisibility = false;
                // Closes the window only if it was created and is still active, then logs and
                // rethrows with the original exception as inner.
                if (releasePopup != null && releasePopup.IsActive)
                {
                    releasePopup.Close();
                }
                Logger.Error("Error Opening Release Modal: " + e.Message + " \n StackTrace: " + e.StackTrace);
                throw new Exception(e.Message, e);
            }
        }


        private void OpenReleasepopup()
        {
            // Binding the popup to this instance lets its controls read and write ReleaseName,
            // AllowRelease and the attach flags here.
            releasePopup = new ReleasePopup()
            {
                DataContext = this,
                ShowActivated = true,
                Topmost = true,
            };

            // Removing the handler before adding it keeps a single Closed subscription on the
            // window.
            releasePopup.Closed -= ReleasePopup_Closed;
            releasePopup.Closed += ReleasePopup_Closed;

            // Blocks until the window closes.
            releasePopup.ShowDialog();
        }

        private void ReleasePopup_Closed(object sender, EventArgs e)
        {
            ExecuteCloseReleaseModalCommand(true);
        }

        public DelegateCommand<bool?> CloseReleaseModalCommand
        {
            get
            {
                // CanExecute returns the current IsReleaseButtonEnabled, whatever the parameter.
                return closeReleaseModalCommand ?? (closeReleaseModalCommand = new DelegateCommand<bool?>(ExecuteCloseReleaseModalCommand, param => { return IsReleaseButtonEnabled; }));
            }
        }

        /// <summary>
        /// The parameter is ignored; the window is closed only when it exists and is still active.
        /// </summary>
        private void ExecuteCloseReleaseModalCommand(bool? parameter)
        {
            //check if user closed the window using the command button, then set it to closed
            if (releasePopup != null && releasePopup.IsActive)
            {
                releasePopup.Close();
            }
        }
    }
}
