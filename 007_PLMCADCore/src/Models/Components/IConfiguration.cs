    namespace PLM_CAD.Core.Models.Components
    {
        using System;
        using System.Collections.Generic;
        using GraphQLCodeGen.GatewayTypes;
        using GraphQLCodeGen.Types;
        using PLM_CAD.Core.ViewModels;
        using Prism.Commands;
        using PLM_CAD.Core.Models.Pdm.StateMachine;
        using PLM_CAD.Core.Models.Pdm;
        using Category = PLM_CAD.Core.Models.Components.Category;
        using CreateComponentInput = GraphQLCodeGen.GatewayTypes.CreateComponentInput;
        using UpdateComponentInput = GraphQLCodeGen.GatewayTypes.UpdateComponentInput;
        using Component = GraphQLCodeGen.Types.Component;
        using Family = GraphQLCodeGen.Types.Family;
        using PLM_CAD.Core.Models.CustomProperties;
        using System.Threading.Tasks;
        using PLM_CAD.Core.Enum_e;
        using NLog;
        using PLM_CAD.Core.Models.User;
        using Unity;
        using PLM_CAD.Core.Models.Suppliers;

        /// <summary>
        /// General IConfiguration interface.
        /// IComponent is the base interface that all instances: Part, Assembly (Document), inherit from.
        /// </summary>
        public interface IConfiguration
        {
            /// <summary>
            /// Gets or sets the selected configurations AssemblyRowData.
            /// This holds information about the Configuration in relation to being the 'selected' one, whether it is visible, if its 'checked', etc.
            /// </summary>
            /// <remarks>
            /// Note that this object is used in the View TreeView control and will not serialize into xml or json objects.
            /// </remarks>
            IAssemblyRowData AssemblyRowData { get; }

            /// <summary>
            /// PLM metadata for this configuration; the PLM component is created from the
            /// configuration, not from the document.
            /// </summary>
            IMetadata Metadata { get; set; }

            /// <summary>
            /// DI container used to resolve services.
            /// </summary>
            IUnityContainer Container { get; set; }

            /// <summary>
            /// Owning document; a document can hold several configurations.
            /// </summary>
            IDocument Document { get; set; }

            /// <summary>
            /// Vault manager for check-in, check-out and sync.
            /// </summary>
            PLM_CAD.Core.Models.Pdm.IPdmManager PdmManager { get; }

            /// <summary>
            /// Component instances that use this configuration.
            /// </summary>
            System.Collections.Generic.List<IComponent> Components { get; set; }
            /// <summary>
            /// Command that opens a URL passed as a string.
            /// </summary>
            DelegateCommand<string> NavigateToUrlCommand { get; set; }

            /// <summary>
            /// Opens this component in the web app.
            /// </summary>
            void ShowInWebApp();

            /// <summary>
            /// Logger for this configuration.
            /// </summary>
            ILogger Logger { get; set; }

            /// <summary>
            /// Gets the user.
            /// </summary>
            IUser User { get; }

            /// <summary>
            /// Converts the MetaCard to a GraphQL create component input.
            /// </summary>
            /// <returns>The <see cref="CreateComponentInput"/>.</returns>
            Task<CreateComponentInput> ToGatewayCreateComponentFreeFormInput(Models.Components.Category cat);

            /// <summary>
            /// Converts the MetaCard to a GraphQL create component input.
            /// </summary>
            /// <returns>The <see cref="CreateComponentInput"/>.</returns>
            Task<CreateComponentInput> ToGatewayCreateComponentCybeLiaInput(Family family, Models.Components.Category suffix);

            /// <summary>
            /// Converts the MetaCard to a GraphQL create component input.
            /// </summary>
            /// <returns>The <see cref="CreateComponentInput"/>.</returns>
            Task<CreateComponentInput> ToGatewayCreateComponentInput(Models.Components.Category category);

            /// <summary>
            /// Converts the MetaCard to a GraphQL create component input.
            /// </summary>
            /// <returns>The <see cref="CreateComponentInput"/>.</returns>
            Task<GraphQLCodeGen.Types.CreateComponentInput> ToCreateComponentFreeFormInput(Models.Components.Category cat);

            /// <summary>
            /// Converts the MetaCard to a GraphQL create component input.
            /// </summary>
            /// <returns>The <see cref="CreateComponentInput"/>.</returns>
            Task<CreateComponentInput> ToCreateComponentCybeLiaInput(Family family, Models.Components.Category suffix);

            /// <summary>
            /// Converts the MetaCard to a GraphQL create component input.
            /// </summary>
            /// <returns>The <see cref="CreateComponentInput"/>.</returns>
            Task<CreateComponentInput> ToCreateComponentInput(Models.Components.Category category);

            /// <summary>
            /// Converts the MetaCard to a GraphQL update component input.
            /// </summary>
            /// <returns>The <see cref="UpdateComponentInput"/>.</returns>
            Task<UpdateComponentInput> ToGatewayUpdateComponentInput();

            /// <summary>
            /// Converts a IConfiguration to a GraphQL Types.Component.
            /// </summary>
            /// <returns>The <see cref="Component"/>.</returns>
            GraphQLCodeGen.Types.Component ToGraphQLComponent();

            /// <summary>
            /// Sends the current name to Cynovia.
            /// </summary>
            Task SendNameUpdateToCynovia();

            /// <summary>
            /// Updates the name; pass true to also send it to Cynovia.
            /// </summary>
            void UpdateName(bool updateCynovia = false);

            /// <summary>
            /// Updates the name from the file name; pass true to also send it to Cynovia.
            /// </summary>
            void FileNameBasedUpdateName(bool updateCynovia = false);

            /// <summary>
            /// Gets the export file path using the export file name based on the specified extension.
            /// </summary>
            /// <param name="exportFileName">Name of the export file.</param>
            /// <param name="extension">The extension.</param>
            /// <returns>
            /// Returns the correct file name with the extension.
            /// </returns>
            string GetExportFilePath(string exportFileName, string extension);

            /// <summary>
            /// For update non Cynovia flows, check if vendor is still linked.
            /// </summary>
            /// <param name="isLinked">IsLinked attribute.</param>
            /// <param name="component">Component object.</param>
            /// <returns>If we need to update Cynovia attributes.</returns>
            bool CheckVendorIsStillLinked(bool isLinked, GraphQLCodeGen.Types.Component component);

            /// <summary>
            /// Handle legacy component name updates and potential conflicts in renaming.
            /// </summary>
            /// <returns>Task to await.</returns>
            Task HandleLegacyComponentNameUpdatesAsync();

            /// <summary>
            /// Does all the necessary logic to flip the metadata IsLinked true if applicable.
            /// </summary>
            /// <param name="component">IComponent.</param>
            /// <returns>True if IsLinked flipped, false otherwise.</returns>
            bool CheckIsLinkedLogic(GraphQLCodeGen.Types.Component component);

            /// <summary>
            /// Rename file to cpn if enabled.
            /// </summary>
            /// <param name="newPath">the cpn path.</param>
            void RenameFileToCPNIfEnabled(string newPath);

            /// <summary>
            /// Generates images and uploads them; returns a list of strings.
            /// </summary>
            Task<List<string>> GenerateAndUploadImages();

            /// <summary>
            /// Exports the file to step.
            /// </summary>
            /// <param name="exportType">Basic/Draft/Release.</param>
            /// <param name="revision">The revision, used only for release.</param>
            /// <returns>The path of exported file.</returns>
            string ExportToStep(FileExportLevel exportType, string revision);

            /// <summary>
            /// Exports the file to parasolid.
            /// </summary>
            /// <param name="exportType">Basic/Draft/Release.</param>
            /// <param name="revision">The revision, used only for release.</param>
            /// <returns>The path of exported file.</returns>
            string ExportToParasolid(FileExportLevel exportType, string revision);

            /// <summary>
            /// Exports the file to pdf.
            /// </summary>
            /// <param name="exportType">Basic/Draft/Release.</param>
            /// <param name="revision">The revision, used only for release.</param>
            /// <returns>The path of exported file.</returns>
            string ExportToPdf(FileExportLevel exportType, string revision);
        }
    }
