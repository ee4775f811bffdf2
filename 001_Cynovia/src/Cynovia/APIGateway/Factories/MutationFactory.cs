/*
 * Builds GraphQLRequest objects for the gateway's mutations, each pairing a fixed mutation text
 * with a Variables object whose property names match the $-variables in that text. Nothing is sent
 * here: GatewayClient passes each request to its mutation path and deserializes the reply into
 * Mutation, so only the fields listed in a selection set are filled in on the returned object.
 * Several builders copy chosen fields of their argument into a fresh input object, so only those
 * fields reach the server.
 */
using GraphQL;
using GraphQLCodeGen.GatewayTypes;
using System;

namespace Cynovia.APIGateway.Factories
{
    public static class MutationFactory
    {
        /// <summary>
        /// The selection set includes id and cpn. GatewayClient.PullPartNumber uses the returned id
        /// to look the component up again, then replaces cpn with the core API's display value.
        /// </summary>
        public static GraphQLRequest CreateComponent(CreateComponentInput comp)
        {
            var query = @"
                    mutation CreateComponent($input: CreateComponentInput) {
                            createComponent(input: $input) {
                                name
                                cpn
                                cpnVariant
                                id
                                eid
                                lastReleaseCmpRev
                                revisions
                                vendorInfo {
                                    currentVendor
                                    isLinked
                                    originalVendor
                                    previousVendor
                                }
                                category
                                revision
                                status
                                family
                                children {
                                    component
                                    notes
                                    quantity
                                    refDes
                                }
                            }
                        }";

            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = comp
                }
            };

            return gqlRequest;
        }

        /// <summary>
        /// Returns only success and componentId, so a caller reads the new variant's component id
        /// from createVariant.componentId.
        /// </summary>
        public static GraphQLRequest CreateVariant(CreateVariantInput variant)
        {
            var query = @"
                    mutation CreateVariant($input: CreateVariantInput) {
                        createVariant(input: $input) {
                            success
                            componentId
                                }
                             }";

            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = variant
                }
            };

            return gqlRequest;
        }

        /// <summary>
        /// Returns success and the variantGroupId that the component ended up in.
        /// </summary>
        public static GraphQLRequest AddToVariantGroup(AddToVariantGroupInput variantGroup)
        {
            var query = @"
                    mutation AddToVariantGroup($input: AddToVariantGroupInput) {
                        addToVariantGroup(input: $input) {
                            success
                            variantGroupId
                        }
                    }";

            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = variantGroup
                }
            };

            return gqlRequest;
        }

        /// <summary>
        /// Uses the same updateComponent mutation as UpdateComponent but asks for fewer fields
        /// back.
        /// </summary>
        public static GraphQLRequest UpdateComponentName(string id, UpdateComponentInput comp)
        {
            var query = @"
                    mutation ($input: UpdateComponentInput, $id: String) {
                        updateComponent(input: $input, id: $id) {
                            id
                            name
                            lastReleaseCmpRev
                            revisions
                          }
                        }";

            // Only comp.name is copied into a fresh input, so any other field set on comp is not
            // sent, and a null comp throws a NullReferenceException here. The id shorthand names
            // the variable id, which matches $id.
            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    id,
                    input = new UpdateComponentInput
                    {
                        name = comp.name
                    }
                }
            };

            return gqlRequest;
        }

        /// <summary>
        /// Sends comp whole, so every field it carries reaches the server;
        /// GatewayClient.DeleteComponent reuses this with only archived set to true. The wider
        /// selection set, including cpn, feeds GatewayClient.UpdateComponent, which overwrites cpn
        /// afterwards.
        /// </summary>
        public static GraphQLRequest UpdateComponent(string id, UpdateComponentInput comp)
        {
            var query = @"
                    mutation ($input: UpdateComponentInput, $id: String) {
                        updateComponent(input: $input, id: $id) {
                            archived
                            category
                            lastReleaseCmpRev
                            revisions
                            cpn
                            cpnVariant
                            created
                            description
                            eid
                            id
                            name
                            procurement
                            revision
                            previousStatus
                            status
                            unitOfMeasure
                          }
                        }";

            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    id,
                    input = comp
                }
            };

            return gqlRequest;
        }

        public static GraphQLRequest LinkComponent(LinkApplicationInput comp)
        {
            var query = @"
                    mutation ($input: LinkApplicationInput) {
                        linkApplication(input: $input) {
                            vendorInfo {
                                currentVendor
                                isLinked
                                previousVendor
                                originalVendor
                            }
                        }
                    }";

            // Only id and appKey are copied from comp; any other properties of the
            // LinkApplicationInput are dropped.
            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = new LinkApplicationInput { 
                        id = comp.id,
                        appKey = comp.appKey
                    }
                }
            };

            return gqlRequest;
        }

        /// <summary>
        /// Removes every application link of the component with the given id and asks for only its
        /// id back.
        /// </summary>
        public static GraphQLRequest UnlinkComponent(string id)
        {
            var query = @"
                    mutation ($id: String) {
                        unlinkAllApplications(id: $id) {
                            id
                        }
                    }";

            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    id
                }
            };

            return gqlRequest;
        }

        public static GraphQLRequest Release(CreateReleaseInput input)
        {
            // createRelease can return either a ReleaseInfo or a ReleaseAndChangeOrderInfo, so
            // inline fragments select relId from both and ecoId only from the second.
            var query = @"
                   mutation ($input: CreateReleaseInput) {
                        createRelease(input: $input) {
                            ... on ReleaseInfo {
                                relId
                            }
                            ... on ReleaseAndChangeOrderInfo {
                                relId
                                ecoId
                            }
                        }
                    }";

            // Five fields are copied into a fresh input: componentsList, description, emailList,
            // name and vendor. Anything else set on input is not sent, and a null input throws
            // before a request exists.
            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = new CreateReleaseInput
                    {
                        componentsList = input.componentsList,
                        description = input.description,
                        emailList = input.emailList,
                        name = input.name,
                        vendor = input.vendor
                    }
                }
            };

            return gqlRequest;
        }

        public static GraphQLRequest AddComponentsToRelease(AddComponentToReleaseInput input)
        {
            var query = @"
                    mutation ($input: AddComponentToReleaseInput) {
                        addComponentToRelease(input: $input) {
                            id
                            createdRevisionsOfSwx
                        }
                    }";

            // Copies componentsAddedInRelease, releaseId, coId and component into a new input; a
            // null input throws before anything is sent.
            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = new AddComponentToReleaseInput
                    {
                        componentsAddedInRelease = input.componentsAddedInRelease,
                        releaseId = input.releaseId,
                        coId = input.coId,
                        component = input.component
                    }
                }
            };

            return gqlRequest;
        }

        public static GraphQLRequest UpdateComponentDocsNoRevChange(UpdateComponentDocsNoRevChangeInput input)
        {
            var query = @"
                    mutation UpdateComponentDocsNoRevChange(
                        $input: UpdateComponentDocsNoRevChangeInput
                        ) {
                            updateComponentDocsNoRevChange(input: $input) {
                                success
                                }
                            }";

            // Updates the documents of the listed revisions of one component; componentId,
            // revisionIds and documents are the only fields carried over.
            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    input = new UpdateComponentDocsNoRevChangeInput
                    {
                        componentId = input.componentId,
                        revisionIds = input.revisionIds,
                        documents = input.documents
                    }
                }
            };

            return gqlRequest;
        }

        /// <summary>
        /// Written as a mutation even though it only asks for a revision value, so GatewayClient
        /// sends it through the mutation path.
        /// </summary>
        public static GraphQLRequest GetNextRevision(string componentId, StatusInput status, string revision)
        {
            // The three variables are assembled into an inline input object inside the mutation
            // text, not passed as a single $input.
            var query = @"mutation GetNextRevision($revision: String, $componentId: String, $status: StatusInput) {
                                getNextRevision(
                                    input: {
                                        revision: $revision
                                        componentId: $componentId
                                        status: $status
                                    }
                                ) {
                                    revision
                                }

                            }";

            // A null revision is sent as an empty string, and status is sent as the text of its
            // ToString call, so a null status throws here. For example, revision null with
            // componentId "X" sends revision "" and componentId "X".
            var gqlRequest = new GraphQLRequest
            {
                Query = query,
                Variables = new
                {
                    revision = revision ?? String.Empty,
                    componentId,
                    status = status.ToString()
                }
            };

            return gqlRequest;
        }
    }
}
