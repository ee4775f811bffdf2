/*
 * Builds GraphQLRequest objects for component searches, component lookups by id, family listing
 * and user lookups; nothing here sends a request. Each method pairs a verbatim query literal with
 * a variables object whose property names must equal the query's $-variables, since the variables
 * are serialized by property name. The component queries share one field selection (cpn, specs,
 * change orders, cad.pdm lock data, vendor info, document links and children), copied into each
 * literal. Only GetComponentsByIds adds revisionHistory and lastReleaseRevision, the fields
 * GetLatestRevisionId reads.
 */
using System.Collections.Generic;
using System.Linq;
using GraphQL;
using Newtonsoft.Json;
using NLog;

namespace Cynovia.GraphQl.Client
{
    /// <summary>
    /// Holds no state: every call allocates a fresh GraphQLRequest, so a returned request can be
    /// changed without affecting later calls.
    /// </summary>
    public static class QueryFactory
    {
        /// <summary>
        /// Searches components by name and asks for up to 50 results. Each edge's cursor, plus
        /// totalCount and pageInfo with hasNextPage and endCursor, are selected. The query declares
        /// no after argument, so this request always targets the first page. Under the standard
        /// connection model, 120 matches come back as 50 edges with totalCount 120 and hasNextPage
        /// true.
        /// </summary>
        public static GraphQLRequest GetComponentsByName(string name)
        {
            // Inside each node, changeOrders is requested with openOrMostRecent and
            // includeArchived both true. lockOwner and lastActor always return id, but return
            // email only when the actor is a User, through the inline fragment. documentLinks
            // return each document's id and vendor with revision, status and type specs. children
            // give only each child component's id and currentVendors, besides quantity, refDes and
            // notes. SearchFields is filled with name alone, so its other members keep their
            // defaults.
            var request = new GraphQLRequest
            {
                Query = @"query Components($search: SearchFields, $first: Int) {
                              components(search: $search) {
                                connection(first: $first) {
                                  edges {
                                    cursor
                                    node {
                                      id
                                      category
                                      family
                                      archived
                                      cpn {
                                        displayValue
                                        isFreeFormOverride
                                      }
                                      created
                                      description
                                      eid
                                      name
                                      revisionValue
                                      specs {
                                        key
                                        value
                                      }
                                      procurement
                                      unitOfMeasure
                                      legacyNextRevision
                                      status
                                      previousStatus
                                      changeOrders(openOrMostRecent: true, includeArchived: true) {
                                          id
                                          archived
                                          status
                                          resolution
                                          name
                                      }
                                      cad {
                                        pdm {
                                          id
                                          lockOwner {
                                            id
                                            ... on User {
                                              email
                                            }
                                          }
                                          lastActionAt
                                          lastActor {
                                            id
                                            ... on User {
                                              email
                                            }
                                          }
                                          library {
                                            type
                                            checkinPermissions
                                          }
                                        }
                                      }
                                      vendorInfo {
                                        currentVendors
                                        isLinked
                                        originalVendor
                                        previousVendors
                                      }
                                        documentLinks {
                                          document {
                                            id
                                            vendor
                                          }
                                          specs {
                                            revision
                                            status
                                            type
                                          }
                                        }
                                        children {
                                          component {
                                            id
                                            vendorInfo {
                                              currentVendors
                                            }
                                          }
                                          quantity
                                          refDes
                                          notes
                                        }
                                    }
                                  }
                                  totalCount
                                  pageInfo {
                                    hasNextPage
                                    endCursor
                                  }
                                }
                              }
                            }",
                Variables = new
                {
                    search = new GraphQLCodeGen.Types.SearchFields { name = name},
                    first = 50
                }
            };

            // The request is returned unsent; first is a plain int for the Int variable and search
            // a SearchFields object for the SearchFields input.
            return request;
        }

        /// <summary>
        /// Fetches components for a list of ids through componentsByIds, which returns a plain list
        /// rather than a paged connection, so no first or cursor variables apply. idStrings is
        /// enumerated once by ToArray: a null sequence throws ArgumentNullException there, and an
        /// empty one sends an empty ids array.
        /// </summary>
        public static GraphQLRequest GetComponentsByIds(IEnumerable<string> idStrings)
        {
            // The widest component selection in the class. Besides the shared fields it adds
            // revisionHistory with nested subRevisions (id, name, revisionValue, created) and
            // lastReleaseRevision. It also expands each change order with creator email, con
            // displayValue, history entries (created, action) and approver emails. Dropping
            // created from either revision level would leave GetLatestRevisionId without the
            // timestamps it orders by. The root field componentsByIds matches the ComponentsByIds
            // property of ComponentsByIdsResponseWrapper.
            var request = new GraphQLRequest
            {
                Query = @"query ComponentsByIds($ids: [ID]) {
                              componentsByIds(ids: $ids) {
                                id
                                category
                                family
                                archived
                                cpn {
                                  displayValue
                                  isFreeFormOverride
                                }
                                revisionHistory {
                                    id
                                    name
                                    created
                                    revisionValue
                                    subRevisions {
                                        id
                                        name
                                        revisionValue
                                        created
                                        }
                                    }
                                created
                                description
                                eid
                                name
                                revisionValue
                                legacyNextRevision
                                lastReleaseRevision {
                                    id
                                    name
                                    revisionValue
                                    }
                                specs {
                                  key
                                  value
                                }
                                procurement
                                unitOfMeasure
                                legacyNextRevision
                                status
                                previousStatus
                                changeOrders(openOrMostRecent: true, includeArchived: true) {
                                    id
                                    archived
                                    status
                                    resolution
                                    name
                                    creator {
                                        email
                                      }
                                    con {
                                        displayValue
                                      }
                                    history {
                                        created
                                        action
                                      }
                                    approvers {
                                        user {
                                            email
                                          }
                                      }
                                }
                                cad {
                                  pdm {
                                    id
                                    lockOwner {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    lastActionAt
                                    lastActor {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    library {
                                      type
                                      checkinPermissions
                                    }
                                  }
                                }
                                vendorInfo {
                                  currentVendors
                                  isLinked
                                  originalVendor
                                  previousVendors
                                }
                                documentLinks {
                                  document {
                                    id
                                    vendor
                                  }
                                  specs {
                                    revision
                                    status
                                    type
                                  }
                                }
                                children {
                                  component {
                                    id
                                    vendorInfo {
                                      currentVendors
                                    }
                                  }
                                  quantity
                                  refDes
                                  notes
                                }
                              }
                            }",
                Variables = new
                {
                    ids = idStrings.ToArray()
                }
            };

            // ids travels as a string array, the JSON form of the [ID] list the query declares.
            return request;
        }

        /// <summary>
        /// Looks up a component by name with first = 1, so the connection returns at most one edge.
        /// totalCount and pageInfo.hasNextPage are still selected, which lets a caller tell a
        /// unique match (totalCount 1) from an ambiguous one, such as totalCount 3 with only one
        /// node returned. Neither per-edge cursors nor endCursor are requested, as this request is
        /// not paged further.
        /// </summary>
        public static GraphQLRequest GetComponentByName(string nameString)
        {
            // The node selection matches GetComponentsByName's, and GetComponentByCpn carries an
            // identical literal apart from its operation name. Because the three are separate
            // strings, a field added to one does not reach the others. Order of the anonymous
            // object's members does not matter, only the names first and search.
            var request = new GraphQLRequest
            {
                Query = @"query GetComponentByName($first: Int, $search: SearchFields) {
                                      components(search: $search) {
                                        connection(first: $first) {
                                          totalCount
                                          edges {
                                            node {
                                              id
                                              category
                                              family
                                              archived
                                              cpn {
                                                displayValue
                                                isFreeFormOverride
                                              }
                                              created
                                              description
                                              eid
                                              name
                                              revisionValue
                                              specs {
                                                key
                                                value
                                              }
                                              procurement
                                              unitOfMeasure
                                              legacyNextRevision
                                              status
                                              previousStatus
                                              changeOrders(openOrMostRecent: true, includeArchived: true) {
                                                  id
                                                  archived
                                                  status
                                                  resolution
                                                  name
                                              }
                                              cad {
                                                pdm {
                                                  id
                                                  lockOwner {
                                                    id
                                                    ... on User {
                                                      email
                                                    }
                                                  }
                                                  lastActionAt
                                                  lastActor {
                                                    id
                                                    ... on User {
                                                      email
                                                    }
                                                  }
                                                  library {
                                                    type
                                                    checkinPermissions
                                                  }
                                                }
                                              }
                                              vendorInfo {
                                                currentVendors
                                                isLinked
                                                originalVendor
                                                previousVendors
                                              }
                                            documentLinks {
                                              document {
                                                id
                                                vendor
                                              }
                                              specs {
                                                revision
                                                status
                                                type
                                              }
                                            }
                                            children {
                                              component {
                                                id
                                                vendorInfo {
                                                  currentVendors
                                                }
                                              }
                                              quantity
                                              refDes
                                              notes
                                            }
                                          }
                                        }
                                        pageInfo {
                                          hasNextPage
                                        }
                                      }
                                    }
                                  }",
                Variables = new
                {
                    first = 1,
                    search = new GraphQLCodeGen.Types.SearchFields { name = nameString },
                }
            };

            return request;
        }

        /// <summary>
        /// Same single-result lookup as GetComponentByName, but SearchFields gets only its cpn
        /// member set, so the match is made on cpn instead of name. first = 1 again caps the
        /// returned edges at one, while totalCount reports how many components matched, which lets
        /// a caller detect a cpn shared by several components.
        /// </summary>
        public static GraphQLRequest GetComponentByCpn(string cpn)
        {
            // Example, under the standard connection model: a cpn matching two components yields
            // one edge, totalCount 2 and hasNextPage true.
            var request = new GraphQLRequest
            {
                Query = @"query GetComponentByCpn($first: Int, $search: SearchFields) {
                                      components(search: $search) {
                                        connection(first: $first) {
                                          totalCount
                                          edges {
                                            node {
                                              id
                                              category
                                              family
                                              archived
                                              cpn {
                                                displayValue
                                                isFreeFormOverride
                                              }
                                              created
                                              description
                                              eid
                                              name
                                              revisionValue
                                              specs {
                                                key
                                                value
                                              }
                                              procurement
                                              unitOfMeasure
                                              legacyNextRevision
                                              status
                                              previousStatus
                                              changeOrders(openOrMostRecent: true, includeArchived: true) {
                                                  id
                                                  archived
                                                  status
                                                  resolution
                                                  name
                                              }
                                              cad {
                                                pdm {
                                                  id
                                                  lockOwner {
                                                    id
                                                    ... on User {
                                                      email
                                                    }
                                                  }
                                                  lastActionAt
                                                  lastActor {
                                                    id
                                                    ... on User {
                                                      email
                                                    }
                                                  }
                                                  library {
                                                    type
                                                    checkinPermissions
                                                  }
                                                }
                                              }
                                              vendorInfo {
                                                currentVendors
                                                isLinked
                                                originalVendor
                                                previousVendors
                                              }
                                            documentLinks {
                                              document {
                                                id
                                                vendor
                                              }
                                              specs {
                                                revision
                                                status
                                                type
                                              }
                                            }
                                            children {
                                              component {
                                                id
                                                vendorInfo {
                                                  currentVendors
                                                }
                                              }
                                              quantity
                                              refDes
                                              notes
                                            }
                                          }
                                        }
                                        pageInfo {
                                          hasNextPage
                                        }
                                      }
                                    }
                                  }",
                Variables = new
                {
                    first = 1,
                    search = new GraphQLCodeGen.Types.SearchFields { cpn = cpn },
                }
            };

            return request;
        }

        /// <summary>
        /// Lists every family as familyCategory and value pairs. The query takes no arguments, so
        /// Variables is left unset. Every call yields the same request, and unlike the component
        /// builders there is no input that could be null or empty.
        /// </summary>
        public static GraphQLRequest GetFamilies()
        {
            var request = new GraphQLRequest
            {
                Query = @"query Families {
                                  families {
                                    familyCategory
                                    value
                                  }
                                }"
            };

            return request;
        }
        
        /// <summary>
        /// Requests a user together with data from the active library and primary company. From the
        /// active library come familyCategories and cpnRules for base and component numbers
        /// (useTwoVariableScheme, counterLength, familyCounterLength). From cad.pdm come the user's
        /// role and library. From the company come its categories with spec definitions such as
        /// allowedValues, isDropDown and isRequired. Variables is a typed UserByIdInput whose id
        /// property binds $id. A null id stays null rather than being replaced, unlike in
        /// GetUserByIdRequestNewDontUse.
        /// </summary>
        public static GraphQLRequest GetUserByIdRequest(string id)
        {
            // $id is declared as ID without !, so the query text accepts a missing id. The root
            // field userById matches the UserById property of UserByIdResponseWrapper.
            var request = new GraphQLRequest
            {
                Query = @"query GetUserById($id: ID){userById(id: $id) {
                                activeLibrary {
                                  familyCategories {
                                    category
                                    name
                                  }
                                  cpnRules {
                                    base {
                                      useTwoVariableScheme
                                      counterLength
                                      familyCounterLength
                                    }
                                    component {
                                      useTwoVariableScheme
                                      counterLength
                                      familyCounterLength
                                    }
                                  }
                                }
                                email
                                firstName
                                id
                                lastName
                                cad {
                                  pdm {
                                    id
                                    role
                                    library {
                                      id
                                      type
                                    }
                                  }
                                }
                                primaryCompany {
                                  categories {
                                    code
                                    id
                                    isAllowedInPartAndAssembly
                                    isDefaultCategory
                                    name
                                    shortName
                                    specs {
                                      allowedValues
                                      id
                                      isDropDown
                                      isRequired
                                      isPcb
                                      name
                                    }
                                    tags
                                    type
                                    unitOfMeasure
                                  }
                                  id
                                  name
                                }
                              }
                            }",
                Variables = new UserByIdInput
                {
                    id = id
                }
            };

            return request;
        }
        
        /// <summary>
        /// Alternative user query that drops activeLibrary and the company's id and name and
        /// selects settings instead. These are the user's cad.pdm baseDirectory, and company
        /// settings with allowedDesignRevisionTypes, the cad releaseNamingScheme and the flags
        /// overwriteFilenameWithCpn, setEidToFilename, showManufacturersInPlugin and
        /// disablePluginUpdatingManufacturers. Categories are selected as in GetUserByIdRequest.
        /// </summary>
        public static GraphQLRequest GetUserByIdRequestNewDontUse(string id)
        {
            // releaseNamingScheme is read through one inline fragment per scheme type, so each
            // result carries only the fields of its concrete type. That is expression for
            // StandardNamingScheme, and for FindAndReplaceScheme a list of find/replace entries
            // with matchCase and useRegex flags. Variables here is an anonymous object, and a null
            // id is swapped for the four-letter string "null", so the server receives that text
            // rather than a JSON null.
            var request = new GraphQLRequest
            {
                Query = @"query GetUserById($id: ID){userById(id: $id) {
                                id
                                email
                                firstName
                                lastName
                                cad {
                                  pdm {
                                    id
                                    role
                                    library {
                                      id
                                      type
                                    }
                                  }
                                }
                                settings {
                                  cad {
                                    pdm {
                                      baseDirectory
                                    }
                                  }
                                }
                                primaryCompany{
                                  settings{
                                    allowedDesignRevisionTypes
                                    cad {
                                      releaseNamingScheme {
                                        ... on DefaultNamingScheme {
                                          id ??? (not sure what to put here)
                                        }
                                        ... on StandardNamingScheme {
                                          expression
                                        }
                                        ... on FindAndReplaceScheme {
                                          expressions {
                                            find
                                            replace
                                            matchCase
                                            useRegex
                                          }
                                        }
                                      }
                                      overwriteFilenameWithCpn
                                      setEidToFilename
                                      showManufacturersInPlugin
                                      disablePluginUpdatingManufacturers
                                    }
                                  }
                                  categories {
                                    code
                                    id
                                    isAllowedInPartAndAssembly
                                    isDefaultCategory
                                    name
                                    shortName
                                    specs {
                                      allowedValues
                                      id
                                      isDropDown
                                      isRequired
                                      isPcb
                                      name
                                    }
                                    tags
                                    type
                                    unitOfMeasure
                                  }
                                }
                              }
                            }",
                Variables = new
                {
                    id = id ?? "null"
                }
            };

            return request;
        }
    }
}
