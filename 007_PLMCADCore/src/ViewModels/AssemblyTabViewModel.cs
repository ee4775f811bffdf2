/*
 * Backs the assembly tab by copying the loading, drawing and empty-source events from the event
 * aggregator into bindable flags, publishing search text as SearchQueryChanged, and handling
 * logout. The constructor subscribes the three inbound handlers, and each handler copies its bool
 * into one property. The view model also listens to its own PropertyChanged, so a new Height
 * recomputes the TabSeperator margin.
 */
using PLM_CAD.Core.Events;
using PLM_CAD.Core.WPF.Events;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Windows;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
    public class AssemblyTabViewModel : ViewModelBase
    {
        #region Properties

        public IUnityContainer Container { get; set; }

        private bool isLoading = true;

        public bool IsLoading
        {
            get { return isLoading; }
            set { SetProperty(ref isLoading, value); }
        }



        private DelegateCommand logoutCommand;
        /// <summary>
        /// Built on first access and then cached, so every binding shares one command; the
        /// predicate returns true, so the command is always enabled.
        /// </summary>
        public DelegateCommand LogoutCommand => logoutCommand ?? (logoutCommand = new DelegateCommand(ExecuteLogoutCommand, CanExecuteLogoutCommand));
        private void ExecuteLogoutCommand()
        {
            // Subscribers to Signedout run before the region navigates to the Login view.
            EventAggregator.GetEvent<Signedout>().Publish();
            RegionManager.RequestNavigate("ContentRegion", "Login");
        }
        private bool CanExecuteLogoutCommand()
        {
            return true;
        }

        private double height = 0;
        public double Height
        {
            get { return height; }
            set { SetProperty(ref height, value); }
        }

        private Thickness tabSeperator;
        public Thickness TabSeperator
        {
            get { return tabSeperator; }
            set { SetProperty(ref tabSeperator, value); }
        }

        private bool isEmpty = true;

        public bool IsEmpty
        {
            get { return isEmpty; }
            set { SetProperty(ref isEmpty, value); }
        }

        private bool isDrawing;
        public bool IsDrawing
        {
            get { return isDrawing; }
            set { SetProperty(ref isDrawing, value); }
        }

        private string searchQuery;

        public string SearchQuery
        {
            get { return searchQuery; }
            set
            {
                SetProperty(ref searchQuery, value);
                // Publishes on every set, even when SetProperty found the value unchanged and
                // raised no notification.
                EventAggregator.GetEvent<SearchQueryChanged>().Publish(value);
            }
        }

        #endregion

        #region Constructor(s)

        public AssemblyTabViewModel(IUnityContainer container) : base(container)
        {
            Container = container;

            EventAggregator.GetEvent<SourceChanged>().Subscribe(OnSourceChanged);
            EventAggregator.GetEvent<DrawingLoadedEvent>().Subscribe(OnDrawingLoaded);
            EventAggregator.GetEvent<AssemblyTreeViewLoading>().Subscribe(OnAssemblyTreeViewLoading);


            PropertyChanged += MainViewModel_PropertyChanged;

            // The field already starts true, so under Prism's equality check this raises no change
            // notification.
            IsEmpty = true;
        }

        private void OnAssemblyTreeViewLoading(bool isAssemblyTreeViewLoading)
        {
            IsLoading = isAssemblyTreeViewLoading;
        }

        private void OnDrawingLoaded(bool flag)
        {
            IsDrawing = flag;
        }
        #endregion

        #region Event Handlers
        private double changecardheight = 340;
        public double ChangeCardHeight
        {
            get { return changecardheight; }
            set { SetProperty(ref changecardheight, value); }
        }
        private void MainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to Height; the TabSeperator assignment below raises PropertyChanged
            // again under a different name, so it does not recurse.
            if (e.PropertyName == nameof(Height))
            {
                if (!Double.IsNaN(Height))
                {
                    // Pushes the separator down by the amount above 120: a Height of 300 gives a
                    // top margin of 180. At 120 or below, or when Height is NaN, the previous
                    // margin stays.
                    double heightdifference = Height - 120;
                    if (heightdifference > 0)
                    {
                        TabSeperator = new Thickness(0, heightdifference, 0, 0);
                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// Ignores both arguments and returns the current ChangeCardHeight, which is 340 unless it
        /// has been set.
        /// </summary>
        public double OnExpansionButtonCalled(object sender, SizeChangedEventArgs e)
        {
            return ChangeCardHeight;
        }

        #region Methods

        private void OnSourceChanged(bool obj)
        {
            IsEmpty = obj;
        }

        #endregion
    }
}
