/*
 * Backs the variants modal that pulls part numbers for a set of components. The user picks a tab
 * (ExistingFamily, NewFamily or FreeForm), a suffix from the company's MCAD categories and, for an
 * existing family, a family. DropDownSelectionChanged enables the pull button once the tab's
 * required picks are made. PullPart may first create a family, then pulls a number for one base
 * component and derives variants for the rest. When a component already has a CPN, it derives
 * variants from that component directly. It then closes the window.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.ViewModels.ManagePartsModal;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using static PLM_CAD.Core.ViewModels.ManagePartsModal.ComponentGridItemViewModel;
using Cynovia.MixPanel.Client;
using System.Windows.Automation;
using GraphQLCodeGen.Types;
using Category = PLM_CAD.Core.Models.Components.Category;

namespace PLM_CAD.Core.ViewModels.VariantsModal
{
    public class VariantsCybeliaCPNViewModel : ViewModelBase, ICybeliaCPNViewModel
    {
        protected NLog.ILogger Logger { get; set; }
        public ICompanySettings CompanySettings { get; set; }
        public IPullPartManager PullPartManager { get; set; }
        public IEnumerable<IComponentGridItemViewModel> Components { get; }
        public ICynoviaGraphQlClient CynoviaGraphQlClient { get; set; }
        public Cynovia.APIGateway.IGatewayClient GatewayClient { get; set; }
        public IMixPanelClient MixPanelClient { get; }
        public IUser User { get; }

        //Begin Tabs Data

        public SpaceXCPNTabs SelectedTab { get; set; }

        Family selectedFamily;
        public Family SelectedFamily
        {
            get => selectedFamily;
            set => this.SetProperty(ref selectedFamily, value);
        }
        ObservableCollection<Family> families;
        public ObservableCollection<Family> Families
        {
            get => families;
            set => this.SetProperty(ref families, value);
        }

        //End Tabs Data

        Category selectedSuffix;
        public Category SelectedSuffix
        {
            get => selectedSuffix;
            set => this.SetProperty(ref selectedSuffix, value);
        }
        ObservableCollection<Category> suffixes;
        public ObservableCollection<Category> Suffixes
        {
            get => suffixes;
            set => this.SetProperty(ref suffixes, value);
        }
        bool pullPartButtonEnabled;
        public bool PullPartButtonEnabled
        {
            get => pullPartButtonEnabled;
            set => this.SetProperty(ref pullPartButtonEnabled, value);
        }


        /// <summary>
        /// Families is first filled from company settings so the list has data at once; GetFamilies
        /// then replaces it when its query completes. Suffixes are the company's MCAD categories
        /// sorted by TwoVariableCPNDisplayName.
        /// </summary>
        public VariantsCybeliaCPNViewModel(
             IEnumerable<IComponentGridItemViewModel> components,
             ICompanySettings companySettings,
            IPullPartManager pullPartManager,
            ICynoviaGraphQlClient cynoviaGraphQlClient,
             Cynovia.APIGateway.IGatewayClient gatewayClient,
             IMixPanelClient mixPanel,
            IUser user
            )
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
            Components = components;
            CompanySettings = companySettings;
            PullPartManager = pullPartManager;
            CynoviaGraphQlClient = cynoviaGraphQlClient;
            GatewayClient = gatewayClient;
            MixPanelClient = mixPanel;
            User = user;

            if (companySettings.Families != null)
            {
                Families = new ObservableCollection<Family>(companySettings.Families.OrderBy(f => f.value));
            }
            // Not awaited: the constructor returns before the families query finishes.
            GetFamilies();


            Suffixes = new ObservableCollection<Category>(companySettings.Categories.MCADList.OrderBy(c => c.TwoVariableCPNDisplayName));
        }

        /// <summary>
        /// Returns a new, always-executable RelayCommand per read that starts PullPart without
        /// waiting for it.
        /// </summary>
        public ICommand PullPartCommand
        {
            get
            {
                return new RelayCommand(
                        obj =>
                        {
                            this.PullPart();
                        },
                        obj => true);
            }
        }
        /// <summary>
        /// On the NewFamily tab a family is first created from the selected suffix's code and
        /// becomes SelectedFamily; a null result stops before any pulling. If any component already
        /// has a CPN, the first such one is the base, and only components without a CPN get
        /// variants; other CPN holders are left alone. Otherwise the first component gets a
        /// two-variable pull with the chosen suffix and family, and every other component gets
        /// variants of it. The window closes only after the pulls finish.
        /// </summary>
        public async void PullPart()
        {
            if (this.SelectedTab == SpaceXCPNTabs.NewFamily)
            {
                var fam = await PullPartManager.CreateFamily(SelectedSuffix.Code);
                if (fam == null) { return; }

                SelectedFamily = fam;
            }
            IEnumerable<IComponentGridItemViewModel> compsWithCPNs = Components.Where(c => !String.IsNullOrEmpty(c.Cpn));

            bool freeForm = false;
            if (this.SelectedTab == SpaceXCPNTabs.FreeForm)
            {
                freeForm = true;
            }

            if (compsWithCPNs is not null && compsWithCPNs.Any())
            {
                IComponentGridItemViewModel baseComp = compsWithCPNs.First();
                IEnumerable<IComponentGridItemViewModel> remainingComps = Components.Where(c => !compsWithCPNs.Contains(c));

                await PullPartManager.PullVariants(remainingComps, baseComp, freeForm);
            }
            else
            {
                // First() throws if Components is empty.
                IComponentGridItemViewModel baseComp = Components.First();
                IEnumerable<IComponentGridItemViewModel> remainingComps = Components.Where(c => c != baseComp);

                await PullPartManager.TwoVariableCPNPullPart(new[] { baseComp }, SelectedSuffix, SelectedFamily);
                await PullPartManager.PullVariants(remainingComps, baseComp, freeForm);
            }

            Window.Close();
        }

        /// <summary>
        /// ExistingFamily needs both a suffix and a family; NewFamily and FreeForm need only a
        /// suffix. Any other tab, or a missing pick, disables the button.
        /// </summary>
        public void DropDownSelectionChanged()
        {
            if (SelectedTab == SpaceXCPNTabs.ExistingFamily && SelectedSuffix != null && SelectedFamily != null)
            {
                PullPartButtonEnabled = true;
            }
            else if ((SelectedTab == SpaceXCPNTabs.NewFamily || SelectedTab == SpaceXCPNTabs.FreeForm) && SelectedSuffix != null)
            {
                PullPartButtonEnabled = true;
            }
            else
            {
                PullPartButtonEnabled = false;
            }
        }

        /// <summary>
        /// Replaces Families with the query result sorted by value. A null response, data or family
        /// list is logged and thrown as an exception, leaving the earlier list in place.
        /// </summary>
        public async void GetFamilies()
        {
            GraphQL.GraphQLResponse<GraphQLCodeGen.Types.Query> result = await this.CynoviaGraphQlClient.GetFamilies();
            if (result != null && result.Data != null && result.Data.families != null)
            {
                Families = new ObservableCollection<Family>(result.Data.families.OrderBy(f => f.value));
            }
            else
            {
                Logger.Error("Getting of Families returned null when opening the CybeLia CPN Modal");
                throw new Exception("Getting of Families returned null when opening the CybeLia CPN Modal");
            }
        }
    }
}
