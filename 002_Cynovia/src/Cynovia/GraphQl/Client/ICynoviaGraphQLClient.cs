/*
 * Declares the client contract: connection state and address/token setup, component, family and
 * user lookups returning GraphQLResponse<Query>, and mutations such as family creation,
 * part-number pulls, file check-in/out, sync and draft change orders returning
 * GraphQLResponse<Mutation>.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GraphQL;
using GraphQLCodeGen.Types;

namespace Cynovia.GraphQl.Client
{
    public interface ICynoviaGraphQlClient
    {
        bool IsConnected { get; }
        void Initialize(string address, string token);
        void SetAddress(string address);
        void SetToken(string token);
        Task<GraphQLResponse<Mutation>> CreateNewFamily (CreateFamilyInput createFamilyInput);
        Task<GraphQLResponse<Mutation>> UpdateComponent(Component comp);
        Task<GraphQLResponse<Query>> GetComponentById(string id);
        Task<GraphQLResponse<Query>> GetComponentByIds(IEnumerable<string> ids);
        /// <summary>
        /// The two CheckComponentIsUpToDate overloads put the revision value in different
        /// positions: this one takes a component id and is asynchronous, the other takes an already
        /// loaded Component and answers synchronously.
        /// </summary>
        Task<bool> CheckComponentIsUpToDate(string componentId, string lastRecordedRevisionValue);
        bool CheckComponentIsUpToDate(string lastRecordedRevisionValue, Component component);
        Task<GraphQLResponse<Query>> GetComponentByName(string name);
        Task<GraphQLResponse<Query>> GetComponentsByName(string name);
        Task<GraphQLResponse<Query>> GetComponentByCpn(string cpn);
        Task<GraphQLResponse<Mutation>> PullPartNumber(CreateComponentInput comp);
        Task<GraphQLResponse<Query>> GetFamilies();
        Task<GraphQLResponse<Query>> GetUserByIdAsync(string id = null);
        Task<GraphQLResponse<Mutation>> CheckInOrOutFiles(PdmAction pdmAction, IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride);
        Task<GraphQLResponse<Mutation>> InitiateCheckIn(IEnumerable<string> ids, IEnumerable<string> filePaths, bool isAdminOverride);
        /// <summary>
        /// Unlike InitiateCheckIn, CompleteCheckIn also takes integer revisions alongside the ids
        /// and file paths.
        /// </summary>
        Task<GraphQLResponse<Mutation>> CompleteCheckIn(IEnumerable<string> ids, IEnumerable<int> revisions, IEnumerable<string> filepaths, bool isAdminOverride);
        Task<GraphQLResponse<Mutation>> SyncData();
        Task<GraphQLResponse<Mutation>> SubmitDraftChangeOrder(ChangeOrderType coType, IEnumerable<string> ids);
        void UpdateAnalytics(Exception e);
    }
}
