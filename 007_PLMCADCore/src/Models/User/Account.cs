/*
 * Bindable contact details for an account: names, phone, company and email. Each setter goes
 * through SetProperty, which raises PropertyChanged only when the value changes. The class has no
 * access modifier, so it is internal to its assembly.
 */
using Prism.Mvvm;

namespace PLM_CAD.Core.Models.User
{
    class Account : BindableBase, IAccount
    {
        private string firstName;
        private string lastName;
        private string phoneNumber;
        private string companyName;
        private string email;



        public string FirstName
        {
            get { return firstName; }
            set { SetProperty(ref firstName, value); }
        }

        public string LastName
        {
            get { return lastName; }
            set { SetProperty(ref lastName, value); }
        }
        public string PhoneNumber
        {
            get { return phoneNumber; }
            set { SetProperty(ref phoneNumber, value); }
        }

        public string CompanyName
        {
            get { return companyName; }
            set { SetProperty(ref companyName, value); }
        }

        public string Email
        {
            get { return email; }
            set { SetProperty(ref email, value); }
        }

    }
}
