namespace PLM_CAD.Core.Models.User
{
    /// <summary>
    /// A user name and password read from the credential store.
    /// </summary>
    public class UserPass
    {
        public UserPass(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }

        public string Password { get; }
    }
}
