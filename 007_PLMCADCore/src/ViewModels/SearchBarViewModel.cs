/*
 * Base for search bars: it debounces typing with a half-second DispatcherTimer and then calls the
 * subclass's SearchForComponentAsync with the latest input. Subclasses report results and progress
 * through three events, raised via the protected On methods. Listeners such as the grid view
 * subscribe to the configuration and status events to filter rows and show searching state.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Threading;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.EventArgModels;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Unity;

namespace PLM_CAD.Core.ViewModels
{
	/// <summary>
	/// Subclasses supply SearchManager and the search itself; this class only times calls and
	/// raises events.
	/// </summary>
	public abstract class SearchBarViewModel : BindableBase
	{
		private ObservableCollection<IComponent> checkedComponents = new ObservableCollection<IComponent>();
		private DispatcherTimer searchTimer;

		public abstract ISearchManager SearchManager { get; }

		public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();
		public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();
		public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();
		public MainViewTabControlViewModel MainViewTabContrl => Container.Resolve<MainViewTabControlViewModel>();
		public IUnityContainer Container { get; set; }

		public SearchBarViewModel(IUnityContainer container)
		{
			this.Container = container;
			// A DispatcherTimer ticks on the dispatcher of the thread that created it, so searches
			// start on that thread.
			this.searchTimer = new DispatcherTimer();
			this.searchTimer.Interval = TimeSpan.FromSeconds(0.5);
			this.searchTimer.Tick += (sender, e) =>
			{
				// Stopping first makes each burst of typing produce one search, not one every half
				// second.
				this.searchTimer.Stop();
				// The search receives the field's value at tick time, which is the latest text
				// entered.
				this.SearchForComponentAsync(this.userInput);
			};
		}

		
		public ObservableCollection<IComponent> CheckedComponents
		{
			get { return this.checkedComponents; }
			set { this.SetProperty(ref checkedComponents, value); }
		}

		
		private string userInput = "";
		public string UserInput
		{
			get { return this.userInput; }
			set
			{
				this.SetProperty(ref userInput, value);
				// Stop then Start restarts the countdown on every change. For example, typing
				// three characters 0.2 s apart fires a single search 0.5 s after the last one.
				this.searchTimer.Stop();
				this.searchTimer.Start();
			}
		}

		public abstract Task SearchForComponentAsync(string userInput);


		public event EventHandler<SearchComponentsChangedEventArgs> SearchComponentsChanged;
		protected void OnSearchComponentsChanged(SearchComponentsChangedEventArgs args)
		{
			// Copying the delegate to a local keeps it from becoming null between the check and
			// the call if the last handler unsubscribes.
			EventHandler<SearchComponentsChangedEventArgs> eventDelegate = SearchComponentsChanged;
			if (eventDelegate != null)
			{
				eventDelegate(this, args);
			}
		}

		public event EventHandler<SearchConfigurationsChangedEventArgs> SearchConfigurationsChanged;
		protected void OnSearchConfigurationsChanged(SearchConfigurationsChangedEventArgs args)
		{
			EventHandler<SearchConfigurationsChangedEventArgs> eventDelegate = SearchConfigurationsChanged;
			if (eventDelegate != null)
			{
				eventDelegate(this, args);
			}
		}

		/// <summary>
		/// Carries true or false for searching; the grid view mirrors it into IsSearching.
		/// </summary>
		public event EventHandler<bool> SearchStatusChanged;
		protected void OnSearchStatusChanged(bool isSearching)
		{
			EventHandler<bool> eventDelegate = SearchStatusChanged;
			if (eventDelegate != null)
			{
				eventDelegate(this, isSearching);
			}
		}


	}
}
