/*
 * Maps user replies of several shapes: RootUser wraps one user record, RootObject an array of
 * Datum users plus a UserGCPData profile, UsersSearchResp a list of _id and email pairs, and
 * GraphQLUserResp an id nested under data.userById. Where C# names differ from the JSON keys,
 * JsonProperty attributes bind them, and the other classes rely on matching names.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Web.Models.Json.v1.UsersResponse
{
    public class Data
    {
        public string _id { get; set; }
        public string email { get; set; }
        public string company { get; set; }
    }
    public class RootUser : IRootObject
    {
        public Boolean success { get; set; }
        public List<Error> errors { get; set; }
        public Data data { get; set; }
    }
    public class RootObject : IRootObject
    {
        public Boolean success { get; set; }
        /// <summary>
        /// Binds the JSON data key to this array property named Data, so an array of user objects
        /// is expected under that key.
        /// </summary>
        [JsonProperty("data")]
        public Datum[] Data { get; set; }
        public List<Error> errors { get; set; }
        public UserGCPData userGCPData { get; set; }
    }

    public class UsersSearchResp : IRootObject
    {
        public Boolean success { get; set; }
        public List<Error> errors { get; set; }
        public List<UserSearchRespData> data { get; set; }
    }

    public class UserSearchRespData
    {
        public string _id { get; set; }
        public string email { get; set; }
    }

    /// <summary>
    /// The id sits two levels deep, so readers go through data.userById.id and must allow either
    /// level to be null.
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
    /// One user entry under RootObject.data; its attributes keep the JSON keys _id, email, lastName
    /// and firstName.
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

    public class UserGCPData
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Reads the snake_case email_verified key into a bool, so the JSON must hold a
        /// boolean-compatible value here.
        /// </summary>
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
