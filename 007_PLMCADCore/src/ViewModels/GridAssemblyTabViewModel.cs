/*
 * Grid-layout counterpart of AssemblyTabViewModel, with the same fields, event subscriptions,
 * logout command and Height-to-margin logic. The loading, drawing and source events each set one
 * bool property, search text goes out as SearchQueryChanged, and its own PropertyChanged handler
 * derives TabSeperator from Height.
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
	public class GridAssemblyTabViewModel : ViewModelBase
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
		/// Built once on first access; the predicate returns true, so the command is never
		/// disabled.
		/// </summary>
		public DelegateCommand LogoutCommand => logoutCommand ?? (logoutCommand = new DelegateCommand(ExecuteLogoutCommand, CanExecuteLogoutCommand));
		private void ExecuteLogoutCommand()
		{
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
				// Runs on every set, even when the text is unchanged and no PropertyChanged was
				// raised.
				EventAggregator.GetEvent<SearchQueryChanged>().Publish(value);
			}
		}

		#endregion

		#region Constructor(s)

		public GridAssemblyTabViewModel(IUnityContainer container) : base(container)
		{
			Container = container;

			EventAggregator.GetEvent<SourceChanged>().Subscribe(OnSourceChanged);
			EventAggregator.GetEvent<DrawingLoadedEvent>().Subscribe(OnDrawingLoaded);
			// IsLoading is driven by the AssemblyTreeViewLoading event, the same event
			// AssemblyTabViewModel subscribes to.
			EventAggregator.GetEvent<AssemblyTreeViewLoading>().Subscribe(OnAssemblyGridViewLoading);


			PropertyChanged += MainViewModel_PropertyChanged;

			IsEmpty = true;
		}

		private void OnAssemblyGridViewLoading(bool isAssemblyTreeViewLoading)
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
			if (e.PropertyName == nameof(Height))
			{
				if (!Double.IsNaN(Height))
				{
					// The top margin is Height minus 120, so a Height of 500 gives 380; a Height
					// of 120 or less, or NaN, leaves the old margin in place.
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
		/// Returns ChangeCardHeight, 340 by default, and does not use sender or e.
		/// </summary>
		public double OnExpansionButtonCalled(object sender, SizeChangedEventArgs e)
		{
			return ChangeCardHeight;
		}

		#region Methods

		/// <summary>
		/// Copies the SourceChanged payload straight into IsEmpty, so a true from the publisher
		/// means empty.
		/// </summary>
		private void OnSourceChanged(bool obj)
		{
			IsEmpty = obj;
		}

		#endregion
	}
}
