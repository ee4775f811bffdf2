/*
 * Declares release operations over components: sorting by CO status, saving, saving as a revision,
 * updating documents on the current revision, naming a release and gathering release info for each
 * document. Component here is the generated GraphQL type through the alias, while IComponent is
 * the local model.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Models.Components;
using Component = GraphQLCodeGen.Types.Component;

namespace PLM_CAD.Core.Models.Release
{
    public interface IReleaseManager
    {
        /// <summary>
        /// Returns one sequence and hands back two more through out parameters, so a single call
        /// yields three groupings.
        /// </summary>
        IEnumerable<Component> SortComponentsByCOStatus(List<Component> components,
            out IEnumerable<Component> openCOComponents,
            out IEnumerable<Component> noCOComponents);

        Task<ApiResponseResults> Save(ISaveInput saveInput);

        string GetReleaseName(IEnumerable<IComponent> components, string releaseName);

        Task<ReleaseResponseResults> SaveAsRevision(ISaveAsRevisionInput saveAsRevisionInput);

        Task<ApiResponseResults> UpdateDocumentsOnCurrentRevision(IComponent component, Component cynoviaComponent,
            ISaveInput saveInput);

        Task<List<DocumentReleaseInfo>> GetAllDocumentReleaseInfos(IEnumerable<IComponent> components, bool nextRevision);
    }
}
