    namespace PLM_CAD.Core.Models
    {
        /// <summary>
        /// Represents a simple object with account information for signing up.
        /// </summary>
        public interface IAccount
        {
            /// <summary>
            /// Gets or sets first name.
            /// </summary>
            string FirstName { get; set; }

            /// <summary>
            /// Gets or sets last name.
            /// </summary>
            string LastName { get; set; }

            /// <summary>
            /// Gets or sets company.
            /// </summary>
            string CompanyName { get; set; }

            /// <summary>
            /// Gets or sets phone number.
            /// </summary>
            string PhoneNumber { get; set; }

            /// <summary>
            /// Gets or sets email.
            /// </summary>
            string Email { get; set; }
        }

    }
