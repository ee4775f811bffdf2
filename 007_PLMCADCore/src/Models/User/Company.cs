/*
 * Holds the identity of a user's primary company and its settings, filled from a GraphQL user.
 */
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Settings;
using System;
using static GraphQLCodeGen.Types.Company;

namespace PLM_CAD.Core.Models.User
{
    public class Company : ICompany
    {
        public Company(ICompanySettings companySettings)
        {
            this.Settings = companySettings;
        }

        public ICompanySettings Settings { get; }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public void Initialize(GraphQLCodeGen.Types.User user)
        {
            // A user without a primary company throws before any field changes.
            var company = user.primaryCompany ?? throw new ArgumentNullException(nameof(GraphQLCodeGen.Types.User.primaryCompany));
            this.Id = company.id;
            this.Name = company.name;

            // Runs after Id and Name are set, so settings initialization can read them through
            // this instance.
            this.Settings.Initialize(this, user);
        }
    }
}
