/*
 * Derives the enabled state of the tree's PDM check-in and check-out buttons, plus a count of
 * checked-out files, from the component repository. The constructor subscribes to the
 * component-updated, checked and unchecked events. Each of these reruns UpdatePdmStates, which
 * recounts files and re-evaluates the rows whose IsChecked flag is set. The two commands do no PDM
 * work themselves: they resolve the dedicated check-in or check-out button view model from the
 * container and execute its command. The repository and event aggregator are resolved from
 * Container on every access, so Container must be set before either is used.
 */
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Repositories;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;



namespace PLM_CAD.Core.ViewModels
{
    public class TreeViewCynoviaPdmButtonsViewModel : BindableBase
    {
        public IUnityContainer Container { get; set; }
        public IComponentRepo ComponentRepo
        {
            get { return Container.Resolve<IComponentRepo>(); }
        }

        private int numberOfCheckedOutFiles;

        DelegateCommand checkInCommand;
        DelegateCommand checkOutCommand;
        private bool isCheckInButtonEnabled = true;
        private bool isCheckOutButtonEnabled = true;
        private bool isCynoviaPdmEnabled = true;

        public TreeViewCynoviaPdmButtonsViewModel(IUnityContainer container)
        {
            // Assigned first because the EventAggregator getter used just below resolves through
            // Container.
            Container = container;

            //Subscribe to changed components to update the Pdm states within this viewmodel
            EventAggregator.GetEvent<ComponentManagerComponentUpdated>().Subscribe(HandleComponentChangedEvent);
            EventAggregator.GetEvent<ComponentCheckedEvent>().Subscribe(HandleComponentChangedEvent);
            EventAggregator.GetEvent<ComponentUncheckedEvent>().Subscribe(HandleComponentChangedEvent);
        }

        /// <summary>
        /// The component argument is ignored; every event triggers a full recount over all
        /// components.
        /// </summary>
        private void HandleComponentChangedEvent(IComponent component)
        {
            UpdatePdmStates();
        }

        public int NumberOfCheckedOutFiles
        {
            get => numberOfCheckedOutFiles;
            set => SetProperty(ref numberOfCheckedOutFiles, value);
        }

        public bool IsCheckInButtonEnabled
        {
            get => isCheckInButtonEnabled;
            set => SetProperty(ref isCheckInButtonEnabled, value);
        }

        public bool IsCheckOutButtonEnabled
        {
            get => isCheckOutButtonEnabled;
            set => SetProperty(ref isCheckOutButtonEnabled, value);
        }

        public bool IsCynoviaPdmEnabled
        {
            get { return isCynoviaPdmEnabled; }
            set { SetProperty(ref isCynoviaPdmEnabled, value); }
        }

        public DelegateCommand CheckInCommand
        {
            get
            {
                // Created once on first read. CanExecute always returns true, so the command
                // itself never disables; IsCheckInButtonEnabled is the flag that UpdatePdmStates
                // computes for it.
                return checkInCommand ?? (checkInCommand = new DelegateCommand(ExecuteCheckInCommand, () => { return true; }));
            }
        }

        /// <summary>
        /// The header's check-in does the work, on the rows checked in the tree.
        /// </summary>
        private void ExecuteCheckInCommand()
        {
            Container.Resolve<PDMCheckInButtonViewModel>().Command.Execute();
        }

        public DelegateCommand CheckOutCommand
        {
            get
            {
                return checkOutCommand ?? (checkOutCommand = new DelegateCommand(ExecuteCheckOutCommand, () => { return true; }));
            }
        }

        public IEventAggregator EventAggregator
        {
            get { return Container.Resolve<IEventAggregator>(); }
        }

        public IComponentManager ComponentManager
        {
            get { return Container.Resolve<IComponentManager>(); }
        }

        public IPdmManager PdmManager
        {
            get { return Container.Resolve<IPdmManager>(); }
        }

        /// <summary>
        /// Hands off to the check-out button view model's command, in the same way as
        /// ExecuteCheckInCommand.
        /// </summary>
        private void ExecuteCheckOutCommand()
        {
            Container.Resolve<PDMCheckOutButtonViewModel>().Command.Execute();
        }

        /// <summary>
        /// Counts checked-out rows by distinct LocalPath, so a document placed twice counts once:
        /// three checked-out rows where two share a path give 2. Rows without a PdmFile never
        /// match. The button states are then computed from the rows whose AssemblyRowData.IsChecked
        /// is true, materialised once into a list so both checks see the same set.
        /// </summary>
        public void UpdatePdmStates()
        {
            //Step 1) Determine number of checked out files by this user
            NumberOfCheckedOutFiles = ComponentRepo.FlatComponents
                .Where(i => i.Document.PdmFile?.PdmState == ComponentPdmState.CheckedOut)
                .Select(i => i.Document.LocalPath)
                .Distinct()
                .Count();

            //Step 2) Get all the data that should evaluate if button should be enabled or disabled
            List<IComponent> checkedFiles = ComponentRepo.FlatComponents.Where(i => i.AssemblyRowData.IsChecked).ToList();

            IsCheckInButtonEnabled = GetCheckedInButtonEnabled(checkedFiles);

            IsCheckOutButtonEnabled = GetCheckedOutButtonEnabled(checkedFiles);
        }

        /// <summary>
        /// Check In is enabled when files are selected and none of them is read only, checked in,
        /// or locked without pdm admin rights.
        /// </summary>
        /// <returns></returns>
        private bool GetCheckedInButtonEnabled(IEnumerable<IComponent> checkedFiles)
        {
            // An empty selection starts and stays false, since the loop below is skipped.
            bool btnCheckInEnabled = checkedFiles.Any();

            if (checkedFiles.Any())
            {
                foreach (IComponent c in checkedFiles)
                {
                    // A null PdmFile makes both comparisons false, so files outside PDM don't
                    // block check-in; the first blocking file ends the loop.
                    if (c.Document.PdmFile?.PdmState == ComponentPdmState.ReadOnly || c.Document.PdmFile?.PdmState == ComponentPdmState.CheckedIn)
                    {
                        btnCheckInEnabled = false;
                        break;
                    }

                    // The null-conditional on the left means IsPdmAdmin is only read when PdmFile
                    // exists and its state is Locked.
                    if (c.Document.PdmFile?.PdmState == ComponentPdmState.Locked && !c.Document.PdmFile.IsPdmAdmin)
                    {
                        btnCheckInEnabled = false;
                        break;
                    }
                }
            }

            return btnCheckInEnabled;
        }

        private bool GetCheckedOutButtonEnabled(IEnumerable<IComponent> checkedFiles)
        {
            // An empty selection leaves the button disabled.
            bool buttonIsEnabled = (checkedFiles.Any());

            // The two checks below run independently and either one can disable the button. For
            // example, two files that are both checked in, where one has an empty Cpn, give false.
            if (checkedFiles.Any())
            {
                //Step 3.1) Check if any files doesn't have a cpn assigned to it
                if (checkedFiles.Any(c => String.IsNullOrEmpty(c.ActiveConfiguration.Metadata.Cpn)))
                {
                    buttonIsEnabled = false;
                }

                //Step 3.2) Check if any files doesn't have a checkedInStatus
                if (checkedFiles.Any(c => c.Document.PdmFile?.PdmState != ComponentPdmState.CheckedIn))
                {
                    // Also reached for any file with no PdmFile, since its null state differs from
                    // CheckedIn.
                    buttonIsEnabled = false;
                }
            }

            return buttonIsEnabled;
        }
    }
}
