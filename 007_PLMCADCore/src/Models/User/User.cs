/*
 * Holds a user's identity, PDM admin flag and settings, which Initialize fills from a GraphQL
 * user.
 */
using Cynovia.GraphQl.Client;
using PLM_CAD.Core.Models.Settings;

namespace PLM_CAD.Core.Models.User
{
    public class User : IUser
    {
        #region Constructors

        /// <summary>
        /// The GraphQL client is kept in a private field. Settings come from the caller and are
        /// exposed read-only.
        /// </summary>
        public User(ICynoviaGraphQlClient graphQlClient, IUserSettings userSettings)
        {
            this.graphQlClient = graphQlClient;
            this.Settings = userSettings;
        }

        #endregion


        #region IUser Implementation(s)

        public void Initialize(GraphQLCodeGen.Types.User user)
        {
            this.Id = user.id;
            this.FirstName = user.firstName;
            this.LastName = user.lastName;
            this.Email = user.email;


            // True only when the role is ADMIN. A missing cad or pdm section makes the chain null,
            // which gives false.
            this.IsPdmAdmin = user?.cad?.pdm?.role is GraphQLCodeGen.Types.PdmUserRole.ADMIN;

            // Settings are initialized last, after the identity fields are copied.
            this.Settings.Initialize(user);
        }

        public IUserSettings Settings { get; }

        public bool IsPdmAdmin { get; private set; }

        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        #endregion


        #region Private Field(s)

        private ICynoviaGraphQlClient graphQlClient;

        #endregion
    }
}
