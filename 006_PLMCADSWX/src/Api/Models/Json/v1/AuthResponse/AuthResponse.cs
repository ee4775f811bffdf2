/*
 * Login response shape: a token secret with its expiry value, plus the user string.
 */
namespace PLM_CAD_SWX.Api.Models.Json.v1.AuthResponse
{
    public class Token
    {
        public string secret { get; set; }
        public long expiry { get; set; }
    }

    public class Data
    {
        public Token token { get; set; }
        public string user { get; set; }
    }
}
