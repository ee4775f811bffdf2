/*
 * Stores the company settings that the container passes in and exposes them as a settable
 * property, so the top navigation buttons can bind to company-level options.
 */
using PLM_CAD.Core.Factories;
using PLM_CAD.Core.Models.Settings;
using Prism.Commands;
using Prism.Mvvm;

namespace PLM_CAD.Core.ViewModels
{
    public class LeftNavTopButtonsViewModel : BindableBase
    {
        public ICompanySettings CompanySettings { get; set; }

        public LeftNavTopButtonsViewModel(
            IModalFactory modalFactory,
            ICompanySettings companySettings)
        {
            CompanySettings = companySettings; 
        }
    }
}
