/*
 * User response shapes. RootUser returns one user's id, email and company. RootObject returns an
 * array of Datum records together with a UserGCPData profile. UsersSearchResp returns id and email
 * pairs, and GraphQLUserResp nests an id under data.userById. JsonProperty attributes map
 * lowercase or snake_case JSON keys onto PascalCase properties where the names differ.
 */
using Newtonsoft.Json;
using PLM_CAD.Core.Web.Models.Json.v1;
using System.Collections.Generic;

namespace PLM_CAD_SWX.Api.Models.Json.v1.UsersResponse
{
    public class Data
    {
        public string _id { get; set; }
        public string email { get; set; }
        public string company { get; set; }
    }

    public class RootUser : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public Data data { get; set; }
    }

    public class RootObject : IRootObject
    {
        public bool success { get; set; }

        /// <summary>
        /// The JSON key data binds to the PascalCase Data property, which is an array rather than a
        /// list.
        /// </summary>
        [JsonProperty("data")]
        public Datum[] Data { get; set; }

        public List<Error> errors { get; set; }
        public UserGCPData userGCPData { get; set; }
    }

    public class UsersSearchResp : IRootObject
    {
        public bool success { get; set; }
        public List<Error> errors { get; set; }
        public List<UserSearchRespData> data { get; set; }
    }

    public class UserSearchRespData
    {
        public string _id { get; set; }
        public string email { get; set; }
    }

    /// <summary>
    /// Matches a payload shaped as data.userById.id, so reading the id goes through two nested
    /// objects, and a missing level leaves that reference null.
    /// </summary>
    public class GraphQLUserResp : IRootObject
    {
        public GraphQLUserDataObj data { get; set; }
        public bool success { get; set; }
        public List<Error> errors { get; set; }
    }

    public class GraphQLUserDataObj
    {
        public GraphQLUserData userById { get; set; }
    }

    public class GraphQLUserData
    {
        public string id { get; set; }
    }

    /// <summary>
    /// JsonProperty binds _id, email, lastName and firstName to the PascalCase properties below.
    /// </summary>
    public class Datum
    {
        [JsonProperty("_id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

    }

    /// <summary>
    /// Profile record whose snake_case keys, such as email_verified, given_name and family_name,
    /// are renamed to PascalCase by JsonProperty.
    /// </summary>
    public class UserGCPData
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public bool VerifiedEmail { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("given_name")]
        public string GivenName { get; set; }

        [JsonProperty("family_name")]
        public string FamilyName { get; set; }

        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("picture")]
        public string Picture { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonProperty("locale")]
        public string Locale { get; set; }
    }
}
