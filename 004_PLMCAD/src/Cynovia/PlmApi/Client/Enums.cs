/*
 * Declares the customer list and the catalogue of REST endpoints the client can call. Each
 * endpoint member carries attributes that Consts reads by reflection: Description holds the path
 * relative to Consts.baseURL, RequestMethod holds the HTTP verb, and PathVariable names a
 * placeholder to fill. PlmApiClient.ConsumeEndPoint builds a request from exactly these three
 * values, so a new endpoint needs a member here with its attributes.
 */
using RestSharp;

namespace Cynovia.PlmApi.Client
{
    /// <summary>
    /// Members have no explicit values, so they are numbered from zero in the order listed, and
    /// inserting or reordering one shifts the number of every later member.
    /// </summary>
    public enum Customer
    {
        Brinetec,
        Cybevel,
        JalriZa,
        VelviLin,
        JalteVia,
        GeneralCustomer,
        Taldetec,
        BRALEVIK,
        Norberia,
        Gecko,
        FenroLia,
        Nimble,
        Emporia,
        CaltaLia,
        Cyteren

    }
    /// <summary>
    /// The Description text is used as the request resource exactly as written, including any fixed
    /// query string such as the include list.
    /// </summary>
    public enum EndPoints_e
    {
        //Uses GraphQL API
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("graphql")]
        v2GraphQL,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("api/v1/logout")]
        v1Logout,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/auth/signout")]
        v1signout,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("v1/auth/api/getAccessToken")]
        v1AuthKey,
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description("v1/auth/api/getAccessTokenForGoogleOAuth")]
        v1AuthKeyViaGmail,

        /// <summary>
        /// This is the only endpoint that ConsumeEndPoint sends without first checking for a token
        /// and an unexpired session.
        /// </summary>
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("v1/accounts")]
        v1Accounts,
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description("v1/Users")]
        v1Users,
        /// <summary>
        /// With a PathVariable, ConsumeEndPoint puts the first parameter's value into {id} and
        /// sends no other parameters, so id "42" gives /v1/users/42.
        /// </summary>
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description("/v1/users/{id}")]
        [PathVariable("id")]
        v1GetUserById,
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description("/v1/companies/{id}")]
        [PathVariable("id")]
        v1GetCompanyById,

        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/search/components")]
        v1SearchComponents,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works/components")]
        v1CreateComponents,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/components/name/exists/bulk")]
        v1NameExistBulk,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/components/name/exists")]
        v1NameExists,
        /// <summary>
        /// The {id} segment is filled from the first parameter, while the include list stays part
        /// of the fixed resource text.
        /// </summary>
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description(
            "/v1/solid-works/components/{id}?include=children,documents,revisions,creator,images")]
        [PathVariable("id")]
        v1ReadComponents,
        /// <summary>
        /// This is the same read as v1ReadComponents except for the added showAll=true query.
        /// </summary>
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description(
         "/v1/solid-works/components/{id}?showAll=true&include=children,documents,revisions,creator,images")]
        [PathVariable("id")]
        v1ReadComponentsForVariantCreation,

        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works/variant-group/isExistVariantGroup")]
        v1CheckIfVariantGroupExists,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works/variant-group/restoreVariantGroup")]
        [PathVariable("id")]
        v1RestoreVariantGroup,
        /// <summary>
        /// There is no PathVariable, so parameters are sent as ordinary request parameters
        /// alongside the JSON body.
        /// </summary>
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description(
            "/v1/solid-works/components/get/bulk?include=children,documents,revisions,creator,images")]
        v1ReadComponentsInBulk,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works/components/{id}")]
        [PathVariable("id")]
        v1SetComponents,

        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/images")]
        v1Images,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/documents?vendor=MCAD")]
        v1Documents,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/components/category/specs")]
        v1ComponentSpecs,

        /// <summary>
        /// Sent as GET, and because no path variable is declared, any parameters go out as ordinary
        /// request parameters.
        /// </summary>
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description("/v1/solid-works/version")]
        v1version,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works-analytics/create")]
        v1CreateAnalytics,

        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/releases")]
        v1CreateRelease,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("v1/components/set/documents")]
        v1AttachDocumentsOnRevisions,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/releases/addcomponent")]
        v1AddReleaseComponent,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works-analytics/{id}")]
        [PathVariable("id")]
        v1UpateAnalytics,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/revision/value")]
        v1RevisionValue,
        [RequestMethod(Method.GET)]
        [System.ComponentModel.Description("/v1/categories/list?type=MCAD")]
        v1GetCategories,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/solid-works/components/get/bulk/cpn-or-name-or-eid")]
        v1CheckIfComponentsExists,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/components/co/exist")]
        v1CheckIfCOExists,
        [RequestMethod(Method.POST)]
        [System.ComponentModel.Description("/v1/revision/checkAllowedRevisions")]
        v1ValidateRevision

        
    }
}
