/*
 * Builds the button list for a release modal header, with an update-status button and a get-latest
 * button. Both buttons receive the same GraphQL client, modal factory, release grid and company
 * settings, so they work against one shared grid.
 */
using System.Collections.ObjectModel;
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels.Buttons;
using Unity;

namespace PLM_CAD.Core.ViewModels.ReleaseModal
{
    public class ReleaseHeaderViewModel
    {
        #region Properties

        /// <summary>
        /// Adding or removing items raises change notifications. Assigning a new collection does
        /// not, because this class does not implement INotifyPropertyChanged.
        /// </summary>
        public ObservableCollection<ReleaseHeaderButtonViewModel> Buttons { get; set; }

        #endregion Properties

        /// <summary>
        /// Leaves Buttons null, so any code that reads it after this constructor must allow for
        /// null.
        /// </summary>
        public ReleaseHeaderViewModel()
        {
        }

        public ReleaseHeaderViewModel(
            ICynoviaGraphQlClient graphQlClient,
            ReleaseGridViewModel releaseGrid,
            IModalFactory modalFactory,
            ICompanySettings companySettings,
            IUnityContainer container,
            bool fullRelease)
        {
            // Each branch fills Buttons in the same order: update-status first, then get-latest.
            if (fullRelease)
            {
                Buttons = new ObservableCollection<ReleaseHeaderButtonViewModel>
                    {
                        new ReleaseUpdateStatusButtonViewModel(
                            graphQlClient,
                            modalFactory,
                            releaseGrid,
                            companySettings),
                        new ReleaseGetLatestButtonViewModel(
                            graphQlClient,
                            modalFactory,
                            releaseGrid,
                            companySettings),
                    }
                ;
            }
            else
            {
                Buttons = new ObservableCollection<ReleaseHeaderButtonViewModel>
                    {
                        new ReleaseUpdateStatusButtonViewModel(
                            graphQlClient,
                            modalFactory,
                            releaseGrid,
                            companySettings),
                        new ReleaseGetLatestButtonViewModel(
                            graphQlClient,
                            modalFactory,
                            releaseGrid,
                            companySettings),
                    };
            }
        }
    }
}
