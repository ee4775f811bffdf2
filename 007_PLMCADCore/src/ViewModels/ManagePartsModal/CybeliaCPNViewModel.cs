/*
 * Drives the dialog that pulls part numbers for a set of grid rows. At construction, families,
 * family categories and suffixes come from company settings. The family list is then replaced by a
 * fresh one from the GraphQL client. DropDownSelectionChanged enables the pull button once the
 * active tab has the selections it needs. PullPart first creates a family when the new-family tab
 * is active. It then hands the components to the pull part manager in free-form or two-variable
 * mode, shows any per-item errors and closes the window.
 */
using Cynovia;
using Cynovia.GraphQl.Client;
using GraphQL;
using PLM_CAD.Core.Commands;
using PLM_CAD.Core.Enums;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.PullPartManager;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Input;

using Unity;
using Unity.Resolution;
using GraphQLCodeGen.Types;
using Category = PLM_CAD.Core.Models.Components.Category;
using FamilyCategory = PLM_CAD.Core.Models.Components.FamilyCategory;

namespace PLM_CAD.Core.ViewModels.ManagePartsModal
{
    public class CybeliaCPNViewModel : ViewModelBase, ICybeliaCPNViewModel
    {


        protected NLog.ILogger Logger { get; set; }
        /// <summary>
        /// The active tab decides which branch PullPart and DropDownSelectionChanged take. It
        /// raises no change notification.
        /// </summary>
        public SpaceXCPNTabs SelectedTab { get; set; }

        public IEnumerable<IComponentGridItemViewModel> Components { get; }
        public ICompanySettings CompanySettings { get; set; }
        public IPullPartManager PullPartManager { get; set; }


        /// <summary>
        /// The chosen family category is used only on the new-family tab, where its Category is
        /// passed to CreateFamily.
        /// </summary>
        private FamilyCategory selectedNewFamily;
        public FamilyCategory SelectedNewFamily
        {
            get { return selectedNewFamily; }
            set
            {
                SetProperty(ref selectedNewFamily, value);
            }
        }

        private ObservableCollection<FamilyCategory> newFamilies;
        public ObservableCollection<FamilyCategory> NewFamilies
        {
            get { return newFamilies; }
            set
            {
                SetProperty(ref newFamilies, value);
            }
        }


        /// <summary>
        /// On the new-family tab, PullPart overwrites this with the family it has just created.
        /// </summary>
        private Family selectedFamily;
        public Family SelectedFamily
        {
            get { return selectedFamily; }
            set
            {
                SetProperty(ref selectedFamily, value);
            }
        }

        private ObservableCollection<Family> families;
        public ObservableCollection<Family> Families
        {
            get { return families; }
            set
            {
                SetProperty(ref families, value);
            }
        }

        private Category selectedSuffix;
        public Category SelectedSuffix
        {
            get { return selectedSuffix; }
            set
            {
                SetProperty(ref selectedSuffix, value);
            }
        }

        private ObservableCollection<Category> suffixes;
        public ObservableCollection<Category> Suffixes
        {
            get { return suffixes; }
            set
            {
                SetProperty(ref suffixes, value);
            }
        }

        bool pullPartButtonEnabled;
        /// <summary>
        /// Only DropDownSelectionChanged sets this; the command itself can always execute.
        /// </summary>
        public bool PullPartButtonEnabled
        {
            get { return pullPartButtonEnabled; }
            set
            {
                SetProperty(ref pullPartButtonEnabled, value);
            }
        }



        public ICynoviaGraphQlClient CynoviaGraphQlClient { get; set; }
        public Cynovia.APIGateway.IGatewayClient GatewayClient { get; set; }
        public Cynovia.MixPanel.Client.IMixPanelClient MixPanelClient { get; }
        public IUser User { get; }

        public CybeliaCPNViewModel(IEnumerable<IComponentGridItemViewModel> components,
                                  ICompanySettings companySettings,
                                  IPullPartManager pullPartManager,
                                  ICynoviaGraphQlClient cynoviaGraphQlClient,
                                  Cynovia.APIGateway.IGatewayClient gatewayClient,
                                  Cynovia.MixPanel.Client.IMixPanelClient mixPanel,
                                  IUser user)
        {
            Logger = NLog.LogManager.GetCurrentClassLogger();
            this.Components = components;
            this.CompanySettings = companySettings;
            this.PullPartManager = pullPartManager;
            this.CynoviaGraphQlClient = cynoviaGraphQlClient;
            this.GatewayClient = gatewayClient;
            this.MixPanelClient = mixPanel;
            this.User = user;

            // Families from settings, sorted by value, are shown right away until GetFamilies
            // replaces them with the server's list.
            if (companySettings.Families != null)
            {
                Families = new ObservableCollection<Family>(companySettings.Families.OrderBy(f => f.value));
            }
            if(companySettings.FamilyCategories != null)
            {
                NewFamilies = companySettings.FamilyCategories;
            }

            //Will Update with result
            GetFamilies();

            // Suffixes are the MCAD categories, sorted by their two-variable display name.
            Suffixes = new ObservableCollection<Category>(companySettings.Categories.MCADList.OrderBy(c => c.TwoVariableCPNDisplayName));
        }

        public ICommand PullPartCommand
        {
            get
            {
                // Each read creates a new command whose can-execute always returns true, so
                // enabling the button is left to PullPartButtonEnabled.
                return new RelayCommand(obj => this.PullPart(),
                    obj => true);
            }
        }

        public async void PullPart()
        {
            //Create New Family
            if(SelectedTab == SpaceXCPNTabs.NewFamily)
            {
                //Create new assembly family
                var family = await this.PullPartManager.CreateFamily(SelectedNewFamily.Category);
                // When family creation returns null, the method stops before pulling any part
                // numbers and leaves the window open.
                if (family == null)
                {
                    //failed to create new assembly family
                    return;
                }
                SelectedFamily = family;
            }

            // Maps an item key to its error messages. It starts empty, so if the pull throws, the
            // exception is only logged, no message box appears and the window still closes.
            var errors = new Dictionary<string, List<string>>();
            try
            {
                if (SelectedTab == SpaceXCPNTabs.FreeForm)
                {
                    errors = await this.PullPartManager.FreeFormPullPartNumber(Components, SelectedSuffix);
                }
                else
                {
                    errors = await this.PullPartManager.TwoVariableCPNPullPart(Components, SelectedSuffix, SelectedFamily);
                }
            }catch(Exception e)
            {
                Logger.Error("Exception During CybeLia CPN Pull Part: " + e.Message + " \n Stack Trace: " + e.StackTrace);
            }
           
            if (errors.Any())
            {
                // Each entry becomes one line of the form "key: msg1, msg2". For example, {"X":
                // ["a", "b"]} shows as "X: a, b".
                MessageBox.Show(string.Join("\n", errors.Select(kvp => $"{kvp.Key}: {string.Join(", ", kvp.Value)}")),
                                "Pull Part Error");
            }

            Window.Close();
        }

        public void DropDownSelectionChanged()
        {
            // The existing-family tab needs a suffix and a family. The new-family tab needs a
            // suffix and a family category. The free-form tab needs only a suffix. Any other
            // combination disables the button.
            if (SelectedTab == SpaceXCPNTabs.ExistingFamily && SelectedSuffix != null && SelectedFamily != null)
            {
                PullPartButtonEnabled = true;
            }
            else if (SelectedTab == SpaceXCPNTabs.NewFamily && SelectedSuffix != null && SelectedNewFamily != null)
            {     
                PullPartButtonEnabled = true;
            }
            else if(SelectedTab == SpaceXCPNTabs.FreeForm && SelectedSuffix != null)
            {
                PullPartButtonEnabled = true;
            }
            else
            {
                PullPartButtonEnabled = false;
            }
        }

        /// <summary>
        /// Replaces Families with the server's list, sorted by value. A null response, data or
        /// family list is logged and then thrown as an exception.
        /// </summary>
        public async void GetFamilies()
        {
            var response = await CynoviaGraphQlClient.GetFamilies();
            if(response != null && response.Data != null && response.Data.families != null)
            {
                Families = new ObservableCollection<Family>(response.Data.families.OrderBy(f => f.value));
            }
            else
            {
                Logger.Error("Getting of Families returned null when opening the CybeLia CPN Modal");
                throw new Exception("Getting of Families returned null when opening the CybeLia CPN Modal");
            }
        }
    }
}
