/*
 * Builds GraphQL mutation payloads for the client in two forms. InitiateCheckIn, CompleteCheckIn
 * and CheckInOrOutFilesRest return anonymous objects whose query, operationName and variables
 * properties serialize directly as the JSON body posted on the REST path, while the other builders
 * return GraphQLRequest instances for GraphQLHttpClient. In every builder, the property names
 * under variables must match the $ names declared in the query text, or the server cannot bind the
 * values. The component action mutations select lastActor and lockOwner with an inline fragment on
 * User, which supplies the email field that PdmActorConverter relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GraphQL;
using GraphQLCodeGen.Types;


namespace Cynovia.GraphQl.Client
{
    public static class MutationFactory
    {
        /// <summary>
        /// filePaths and adminOverride are declared nullable ([String!] and Boolean), so the server
        /// accepts them absent, while plmIds ([String!]!) is required and none of its entries may
        /// be null.
        /// </summary>
        public static object InitiateCheckIn(IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride)
        {
            // The lower-case property names become the JSON keys query, operationName and
            // variables that a GraphQL HTTP server reads from a POST body.
            var result = new
            {
                query = @"mutation initiateCheckIn($plmIds: [String!]!, $filePaths: [String!], $adminOverride: Boolean) {
                          cad {
                            pdm {
                              initiateCheckIn(input: { plmIds: $plmIds, filePaths: $filePaths, adminOverride: $adminOverride })
                                }
                              }
                            }
                          ",
                operationName = "initiateCheckIn",
                variables = new
                {
                    plmIds = ids,
                    filePaths = filePaths,
                    adminOverride = isAdminOverride
                }
            };
            result.ToString();

            return result;
        }

        /// <summary>
        /// All three lists are non-null in the variable types, and each revisions entry must be a
        /// non-null Int; the selected fields match performComponentAction's selection, so
        /// SendRestRequest parses both replies the same way.
        /// </summary>
        public static object CompleteCheckIn(IEnumerable<string> ids, IEnumerable<int> revisions, IEnumerable<string> filePaths, bool isAdminOverride)
        {
            var result = new
            {
                query = @"mutation completeCheckIn(
                              $plmIds: [String!]!,
                              $revisions: [Int!]!,
                              $filePaths: [String!]!,
                              $adminOverride: Boolean
                            ) {
                              cad {
                                pdm {
                                  completeCheckIn(input: {
                                    plmIds: $plmIds,
                                    revisions: $revisions,
                                    filePaths: $filePaths,
                                    adminOverride: $adminOverride
                                  }) {
                                    id
                                    lastActionAt
                                    lastActor {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    lockOwner {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    library {
                                      id
                                      type
                                      checkinPermissions
                                    }
                                    filePath
                                    revision
                                    root {
                                      id
                                    }
                                    components {
                                      id
                                    }
                                  }
                                }
                              }
                            }

                          ",
                operationName = "completeCheckIn",
                variables = new
                {
                    adminOverride = isAdminOverride,
                    plmIds = ids,
                    revisions = revisions,
                    filePaths = filePaths
                }
            };

            return result;

        }

        /// <summary>
        /// Folds every argument into one $input object of type
        /// PdmMutationPerformComponentActionInput; any PdmAction other than CHECKOUT is sent as
        /// "CHECKIN", and idType is fixed to "PLM". The sequences are placed in the body as they
        /// are and are enumerated when RestSharp serializes it.
        /// </summary>
        public static object CheckInOrOutFilesRest(PdmAction pdmAction, IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride)
        {
            var result = new
            {
                query = @"mutation AddAction($input: PdmMutationPerformComponentActionInput!) {
                              cad {
                                pdm {
                                  performComponentAction(input: $input) {
                                    id
                                    lastActionAt
                                    lastActor {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    lockOwner {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    library {
                                      id
                                      type
                                      checkinPermissions
                                    }
                                    filePath
                                    revision
                                    root {
                                      id
                                    }
                                    components {
                                      id
                                    }
                                  }
                                }
                              }
                            }",
                operationName = "AddAction",
                variables = new
                {
                    input = new
                    {
                        action = (pdmAction == PdmAction.CHECKOUT) ? "CHECKOUT" : "CHECKIN",
                        adminOverride = isAdminOverride,
                        filePaths = filePaths,
                        ids = ids,
                        idType = "PLM"
                    }
                }
            };

            return result;

        }


        /// <summary>
        /// Same query and input shape as CheckInOrOutFilesRest but wrapped in a GraphQLRequest;
        /// ToList enumerates ids and filePaths when the request is built and throws
        /// ArgumentNullException if either is null.
        /// </summary>
        public static GraphQLRequest CheckInOrOutFiles(PdmAction pdmAction, IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride)
        {

            var query = @"mutation AddAction($input: PdmMutationPerformComponentActionInput!) {
                              cad {
                                pdm {
                                  performComponentAction(input: $input) {
                                    id
                                    lastActionAt
                                    lastActor {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    lockOwner {
                                      id
                                      ... on User {
                                        email
                                      }
                                    }
                                    library {
                                      id
                                      type
                                      checkinPermissions
                                    }
                                    filePath
                                    revision
                                    root {
                                      id
                                    }
                                    components {
                                      id
                                    }
                                  }
                                }
                              }
                            }";


            return new GraphQLRequest()
            {
                Query = query,
                OperationName = "AddAction",
                Variables = new
                {
                    input = new
                    {
                        action = (pdmAction == PdmAction.CHECKOUT) ? "CHECKOUT" : "CHECKIN",
                        adminOverride = isAdminOverride,
                        filePaths = filePaths.ToList(),
                        ids = ids.ToList(),
                        idType = "PLM"
                    }
                }
            };
        }

        /// <summary>
        /// The caller's CreateComponentInput goes in as $input unchanged; under the client's
        /// serializer settings its null members are omitted and its enums are written as names. No
        /// OperationName is set, which GraphQL allows when the document holds a single operation.
        /// </summary>
        public static GraphQLRequest CreateComponent(CreateComponentInput comp)
        {
            string mutation = @"
                    mutation CreateComponent($input: CreateComponentInput) {
                      createComponent(input: $input) {
                        cpn {
                          displayValue
                          suffix
                        }
                        id
                        eid
                        name
                        vendorInfo {
                          currentVendors
                          isLinked
                          originalVendor
                          previousVendors
                        }
                        category
                        family
                        revisionValue
                        status
                      }
                    }";
            return new GraphQLRequest
            {
                Query = mutation,
                Variables = new
                {
                    input = comp
                }
            };
        }

        /// <summary>
        /// Takes no arguments and always sends empty plmIds, revisions and filePaths lists; an
        /// empty list still satisfies the non-null list types declared in the query.
        /// </summary>
        public static GraphQLRequest SyncData()
        {
            string mutation =
                    @"
                    mutation syncFiles($plmIds: [String!]!, $revisions: [Int!]!, $filePaths: [String!]!) {
                      cad {
                        pdm {
                          syncFiles(input: { 
                            plmIds: $plmIds, 
                            revisions: $revisions, 
                            filePaths: $filePaths 
                          })
                        }
                      }
                    }
                    ";
            return new GraphQLRequest
            {
                Query = mutation,
                Variables = new
                {
                    plmIds = new List<string>(),
                    revisions = new List<int>(),
                    filePaths = new List<string>()
                }
            };
        }

        /// <summary>
        /// Selects the created family's value and familyCategory; the input object is passed
        /// through as it is.
        /// </summary>
        public static GraphQLRequest CreateFamily(CreateFamilyInput createFamilyInput)
        {
            string mutation = @"mutation CreateFamily($input: CreateFamilyInput) {
                                  createFamily(input: $input) {
                                    value
                                    familyCategory
                                  }
                                }";
            return new GraphQLRequest
            {
                Query = mutation,
                Variables = new { input = createFamilyInput }
            };
        }

        /// <summary>
        /// The caller chooses only the change order type and the component ids; the name and
        /// description are derived here.
        /// </summary>
        public static GraphQLRequest SubmitDraftChangeOrder(ChangeOrderType coType, IEnumerable<string> ids)
        {
            // Written on one line; selects the new order's id, name and con displayValue.
            string mutation = @"mutation CreateChangeOrder($input: CreateChangeOrderInput) {createChangeOrder(input: $input) {id,name, con { displayValue }}}";
            // ToList below throws ArgumentNullException for null ids, before any request is sent.
            return new GraphQLRequest
            {
                Query = mutation,
                Variables = new
                {
                    input = new CreateChangeOrderInput()
                    {
                        name = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"),
                        description = $"{coType} Created by Cynovia CAD Plugin",
                        type = coType,
                        componentIds = ids.ToList()
                    }
                }
            };
        }

        /// <summary>
        /// Copies eleven fields from the Component into a fresh UpdateComponentInput: category,
        /// description, family, eid, id, name, procurement, revisionValue, status, unitOfMeasure
        /// and archived. Other members such as cpn or specs are not sent, even though the selection
        /// asks for them back.
        /// </summary>
        public static GraphQLRequest UpdateComponent(Component comp)
        {
            string mutation = @"
                    mutation UpdateComponent($input: UpdateComponentInput) {
                      updateComponent(input: $input) {
                        archived
                        category
                        family
                        cpn {
                          displayValue
                          isFreeFormOverride
                        }
                        created
                        description
                        eid
                        id
                        name
                        lastModified
                        name
                        procurement
                        revisionValue
                        specs {
                          key
                          value
                        }
                        status
                        unitOfMeasure
                        workflowState
                      }
                    }";
            return new GraphQLRequest
            {
                Query = mutation,
                Variables = new
                {
                    input = new UpdateComponentInput()
                    {
                        category = comp.category,
                        description = comp.description,
                        family = comp.family,
                        eid = comp.eid,
                        id = comp.id,
                        name = comp.name,
                        procurement = comp.procurement,
                        revisionValue = comp.revisionValue,
                        status = comp.status,
                        unitOfMeasure = comp.unitOfMeasure,
                        archived = comp.archived
                    }
                }
            };
        }
    }
}
