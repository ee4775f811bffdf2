/*
 * Controls whether the PDM button group is visible. IsVisible stays false until a SignedIn event
 * arrives. At that point it is set from the company's IsCynoviaOwnedPdm setting, so the buttons
 * only show for that PDM mode.
 */
using Cynovia.PlmApi.Client;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Settings;
using Prism.Events;
using Prism.Mvvm;


namespace PLM_CAD.Core.ViewModels
{
    public class PDMButtonsViewModel : BindableBase
    {
        public PDMButtonsViewModel(ICompanySettings companySettings, IEventAggregator eventAggregator)
        {
            CompanySettings = companySettings;
            // ThreadOption.UIThread makes SetIsVisible, and the PropertyChanged it raises, run on
            // the UI thread, even if sign-in is published from a worker thread.
            eventAggregator.GetEvent<SignedIn>().Subscribe(SetIsVisible, ThreadOption.UIThread);
        }

        public ICompanySettings CompanySettings { get; }

        private void SetIsVisible()
        {
             IsVisible = CompanySettings.IsCynoviaOwnedPdm;
        }
        private bool isVisible;

        public bool IsVisible
        {
            get { return isVisible; }
            private set { SetProperty(ref isVisible, value); }
        }

    }
}
