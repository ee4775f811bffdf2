/*
 * Unchanging user identity carried in MessageMetadata. EventMessage reads every field and uses
 * UserId as both "distinct_id" and "User ID". The company must be non-null before any message is
 * built.
 */
namespace Cynovia.MixPanel.Client
{
    public class MixPanelUser
    {
        public string UserId { get; }
        public string FirstName { get; }
        public string LastName { get; }
        public string Email { get; }
        public MixPanelCompany MixPanelCompany { get; }

        public MixPanelUser(string userId, string firstName, string lastName, string email, MixPanelCompany company)
        {
            UserId = userId;
            FirstName = firstName;
            LastName = lastName;
            Email = email;
            MixPanelCompany = company;
        }
    }
}
