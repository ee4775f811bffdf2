/*
 * Opens the variants modal for the parts and assemblies under the base component that have more
 * than one configuration. The button's visibility starts collapsed and only changes when a
 * VariantsModalVisibilityChanged event arrives. The command is rebuilt on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class VariantsButtonViewModel : BindableBase
    {
        readonly IModalFactory modalFactory;
        /// <summary>
        /// Hidden by default, so the button stays collapsed until some publisher sends a visibility
        /// value.
        /// </summary>
        private Visibility variantsModalButtonVisibility = Visibility.Collapsed;

        private IUnityContainer container;

        private IComponentRepo componentRepo => container.Resolve<IComponentRepo>();

        public ICompanySettings CompanySettings => container.Resolve<ICompanySettings>();

        public IEventAggregator EventAggregator => container.Resolve<IEventAggregator>();

        public Visibility VariantsModalButtonVisibility
        {
            get => variantsModalButtonVisibility;
            set => SetProperty(ref variantsModalButtonVisibility, value);
        }

        public MainViewTabControlViewModel MainViewTabContrl => container.Resolve<MainViewTabControlViewModel>();


        public VariantsButtonViewModel(IModalFactory modalFactory, IUnityContainer container)
        {
            this.modalFactory = modalFactory;
            this.container = container;
            // Subscribed in the constructor, so any visibility events published before this view
            // model exists are not seen.
            this.EventAggregator.GetEvent<VariantsModalVisibilityChanged>().Subscribe(VariantsModalVisibilityChangedHandler);
        }

        private void VariantsModalVisibilityChangedHandler(Visibility visibility)
        {
            VariantsModalButtonVisibility = visibility;
        }

        public DelegateCommand OpenModalCommand => new DelegateCommand(ExecuteOpenModalCommand);
        private void ExecuteOpenModalCommand()
        {
            // Works from documents, not configurations, so each document appears once whatever its
            // configuration count. With no base component the whole expression is null, and null
            // is passed to ShowVariantsModal.
            IEnumerable<IDocument> visibleVariantDocuments = componentRepo.BaseComponent?.GetAllDocumentsUnique() // Get all documents within this component structure
                .Where(doc => (doc.Type == DocumentType.Assembly || doc.Type == DocumentType.Part) // Get only parts and assemblies
                    && doc.ConfigurationCount > 1); // Get only documents with more than one configuration
            
            // run modal
            modalFactory.ShowVariantsModal(visibleVariantDocuments);
        }
    }
}
