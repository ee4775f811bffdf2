/*
 * Holds the company and user strings from the accounts JSON response.
 */
namespace PLM_CAD_SWX.Api.Models.Json.v1.AccountsReponse {
    public class Data {
        public string company { get; set; }
        public string user { get; set; }
    }
}
