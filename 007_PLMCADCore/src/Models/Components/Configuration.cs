/*
 * Holds the shared, program-independent part of a CAD configuration: a subclass supplies the
 * metadata, document, naming, image upload and file exports, and this base class turns them into
 * create and update inputs for the gateway and GraphQL clients, compares local names with the
 * remote record, and handles renaming and export paths. Services are resolved from the Unity
 * container on every property access rather than kept in fields, so Container must be set before
 * any of them is read. Every async input builder awaits GenerateAndUploadImages, so building an
 * input also uploads images. A name change flows from FileNameBasedUpdateName into a background
 * SendNameUpdateToCynovia, which calls IsCynoviaNameTheSame before it sends a rename.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using GraphQLCodeGen.GatewayTypes;
using GraphQLCodeGen.Types;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Helpers;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace PLM_CAD.Core.Models.Components
{
    /// <summary>
    /// The constructor assigns Document through the abstract property, so a subclass's Document
    /// setter runs before that subclass's own constructor body has run.
    /// </summary>
    public abstract class Configuration : BindableBase, IConfiguration
    {
         public abstract IMetadata Metadata { get; set; }

         public abstract IDocument Document { get; set; }

        /// <summary>
        /// Built once in the constructor from this instance and never replaced.
        /// </summary>
        public IAssemblyRowData AssemblyRowData { get; }

        public NLog.ILogger Logger { get; set; }

        public IUnityContainer Container { get; set; }

        /// <summary>
        /// Starts as a one-element list holding the constructor's component, which may be null;
        /// GetChildren reads only the first entry.
        /// </summary>
        public List<IComponent> Components { get; set; }

        /// <summary>
        /// Each read calls Resolve again; none of these service properties caches its result.
        /// </summary>
        public IPdmManager PdmManager => Container.Resolve<IPdmManager>();

        public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();

        public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

        public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();

        public ICynoviaGraphQlClient GraphQlClient => Container.Resolve<ICynoviaGraphQlClient>();

        public IGatewayClient GatewayClient => Container.Resolve<IGatewayClient>();

        public Cynovia.PlmApi.Client.IPlmApiClient PlmApiClient => Container.Resolve<Cynovia.PlmApi.Client.IPlmApiClient>();

        public IUser User => Container.Resolve<IUser>();

        public DelegateCommand<string> NavigateToUrlCommand { get; set; }

        // Abstract methods
        public abstract void UpdateName(bool updateCynovia = false);

        /// <summary>
        /// The returned ids become imageIds in each async input builder below.
        /// </summary>
        public abstract Task<List<string>> GenerateAndUploadImages();

        public abstract string ExportToStep(FileExportLevel exportType, string revision);

        public abstract string ExportToParasolid(FileExportLevel exportType, string revision);

        public abstract string ExportToPdf(FileExportLevel exportType, string revision);

        public Configuration(IUnityContainer container, IDocument document, IComponent component)
        {
            // Container and Document are assigned before AssemblyRowData is built from this, so
            // they are already set if it reads them during construction; Metadata is not set here.
            Container = container;
            Document = document;
            Components = new List<IComponent> { component };
            AssemblyRowData = new AssemblyRowData(this);
            Logger = NLog.LogManager.GetCurrentClassLogger();

            // The ID only gates the launch; the URL is taken whole from the command parameter.
            NavigateToUrlCommand = new DelegateCommand<string>(url =>
            {
                if (!String.IsNullOrEmpty(Metadata.ID))
                {
                    Process.Start(url);
                }
            });
        }

        public void ShowInWebApp()
        {
            // Nothing happens when Metadata is null or has no ID.
            if (!string.IsNullOrEmpty(Metadata?.ID))
            {
                // The parts are joined with no separator, so ComponentUrl must already end with
                // whatever the path needs before the ID; for an ID abc the result is ComponentUrl
                // followed by abc?switchEnvToGeneral=true.
                Process.Start(ApplicationSettings.ComponentUrl + Metadata.ID + "?switchEnvToGeneral=true");
            }
        }

        // Import and export to Gateway object methods
        public async Task<GraphQLCodeGen.GatewayTypes.CreateComponentInput> ToGatewayCreateComponentFreeFormInput(Category cat)
        {
            // Free-form variant: sets overrideWithFreeFormCpn and sends neither children nor
            // family; cat is dereferenced directly, so it must not be null.
            GraphQLCodeGen.GatewayTypes.CreateComponentInput createInput = new GraphQLCodeGen.GatewayTypes.CreateComponentInput
            {
                name = Metadata.Name,
                archived = false,
                category = cat.Name,
                imageIds = await GenerateAndUploadImages(),
                overrideWithFreeFormCpn = true,
                vendor = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                description = Metadata.Description,
            };
            return createInput;
        }

        public async Task<GraphQLCodeGen.GatewayTypes.CreateComponentInput> ToGatewayCreateComponentCybeLiaInput(GraphQLCodeGen.Types.Family family, Category suffix)
        {
            // Unlike the other gateway builders, family and suffix may be null, which gives a null
            // family or category; no children are sent.
            GraphQLCodeGen.GatewayTypes.CreateComponentInput createInput = new GraphQLCodeGen.GatewayTypes.CreateComponentInput
            {
                name = Metadata.Name,
                archived = false,
                category = suffix?.Name,
                imageIds = await GenerateAndUploadImages(),
                family = family?.value,
                vendor = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                description = Metadata.Description,
            };
            return createInput;
        }

        public async Task<GraphQLCodeGen.GatewayTypes.CreateComponentInput> ToGatewayCreateComponentInput(Category category)
        {
            // children comes from GetChildren and is null when no source component is found.
            GraphQLCodeGen.GatewayTypes.CreateComponentInput createInput = new GraphQLCodeGen.GatewayTypes.CreateComponentInput
            {
                name = Metadata.Name,
                archived = false,
                category = category.Name,
                imageIds = await GenerateAndUploadImages(),
                vendor = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                children = GetChildren(),
                description = Metadata.Description,
            };
            return createInput;
        }

        private List<GraphQLCodeGen.GatewayTypes.ChildrenInput> GetChildren()
        {
            // The configuration's own first component is preferred; the repository is only
            // searched when that entry is null or the list is empty or null.
            var firstComponent = Components?.FirstOrDefault();
            if (firstComponent != null)
            {
                return GatherAndGroupChildren(firstComponent);
            }
            // Matches by exact active configuration name; with duplicate names the first component
            // in repository order is used.
            var repoComponent = ComponentRepo.AllComponents.FirstOrDefault(c => c.ActiveConfiguration.Metadata.Name == Metadata.Name);
            if (repoComponent != null)
            {
                return GatherAndGroupChildren(repoComponent);
            }

            // Null rather than an empty list, so callers get no children value at all.
            return null;
        }

        /// <summary>
        /// For example, three children with IDs X, X and Y plus a suppressed child with ID X give
        /// two entries: X with quantity 2 and Y with quantity 1. Notes is a single space and refDes
        /// is empty for every entry; the filter guarantees a non-empty key.
        /// </summary>
        private List<GraphQLCodeGen.GatewayTypes.ChildrenInput> GatherAndGroupChildren(IComponent component)
        {
            // Groups the linked, unsuppressed children that are not excluded from the BOM by ID and uses each group's size as the quantity.
            return component.FirstLevelChildren
                .ToList()
                .Where(child => !string.IsNullOrWhiteSpace(child.ActiveConfiguration?.Metadata?.ID) && !child.SuppressionState && !child.ExcludeFromBOM)
                .GroupBy(child => child.ActiveConfiguration.Metadata.ID)
                .Select(group => new GraphQLCodeGen.GatewayTypes.ChildrenInput
                {
                    component = group.Key ?? "",
                    notes = " ",
                    quantity = group.Count(),
                    refDes = ""
                })
                .ToList();
        }

        // Import and export to GraphQL object methods
        public async Task<GraphQLCodeGen.Types.CreateComponentInput> ToCreateComponentFreeFormInput(Category cat)
        {
            // Returns the GraphQL type rather than the gateway type: the free-form CPN is
            // requested through CpnInput, and the same CAD program description fills all three
            // vendor fields, with isLinked set to true.
            GraphQLCodeGen.Types.CreateComponentInput createInput = new GraphQLCodeGen.Types.CreateComponentInput
            {
                name = Metadata.Name,
                archived = false,
                category = cat.Name,
                imageIds = await GenerateAndUploadImages(),
                cpn = new GraphQLCodeGen.Types.CpnInput
                {
                    createFreeFormCpn = true,
                },
                vendorInfo = new GraphQLCodeGen.Types.ComponentVendorInfoInput
                {
                    currentVendors = (EnumHelper.GetDescription(ApplicationSettings.CADProgram)),
                    originalVendor = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                    isLinked = true,
                    previousVendors = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                },
                description = Metadata.Description,
            };
            return createInput;
        }

        public async Task<GraphQLCodeGen.GatewayTypes.CreateComponentInput> ToCreateComponentCybeLiaInput(GraphQLCodeGen.Types.Family family, Category suffix)
        {
            // Produces the same field values as ToGatewayCreateComponentCybeLiaInput.
            GraphQLCodeGen.GatewayTypes.CreateComponentInput createInput = new GraphQLCodeGen.GatewayTypes.CreateComponentInput
            {
                name = Metadata.Name,
                archived = false,
                category = suffix?.Name,
                imageIds = await GenerateAndUploadImages(),
                family = family?.value,
                vendor = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                description = Metadata.Description,
            };
            return createInput;
        }

        public async Task<GraphQLCodeGen.GatewayTypes.CreateComponentInput> ToCreateComponentInput(Category category)
        {
            // Produces the same field values as ToGatewayCreateComponentInput, including children
            // from GetChildren.
            GraphQLCodeGen.GatewayTypes.CreateComponentInput createInput = new GraphQLCodeGen.GatewayTypes.CreateComponentInput
            {
                name = Metadata.Name,
                archived = false,
                category = category.Name,
                imageIds = await GenerateAndUploadImages(),
                vendor = EnumHelper.GetDescription(ApplicationSettings.CADProgram),
                children = GetChildren(),
                description = Metadata.Description,
            };
            return createInput;
        }

        public async Task<GraphQLCodeGen.GatewayTypes.UpdateComponentInput> ToGatewayUpdateComponentInput()
        {
            // The category's specification list is searched for a spec named exactly "Material", a
            // case-sensitive match; only then is a Material spec sent, so categories without one
            // get no specs field. Metadata.Category must not be null.
            if (Metadata.Category.Specifications.FirstOrDefault(s => s.Name == "Material") != null)
            {
                GraphQLCodeGen.GatewayTypes.UpdateComponentInput updateInput = new GraphQLCodeGen.GatewayTypes.UpdateComponentInput
                {
                    category = Metadata.Category.Name,
                    imageIds = await GenerateAndUploadImages(),
                    eid = Metadata.EID,
                    name = Metadata.Name,
                    status = Metadata.Status.ToStatusInput(),
                    revisionManaged = true,
                    nextCoRev = Metadata.Revision,
                    revision = Metadata.Revision,
                    archived = false,
                    mass = double.TryParse(Metadata.Mass, out double massValue) ? (double?)massValue : null,
                    description = Metadata.Description,
                    specs = new List<GraphQLCodeGen.GatewayTypes.SpecInput>
                    {
                        new GraphQLCodeGen.GatewayTypes.SpecInput 
                        {
                            // This key must equal the spec name checked above.
                            key = "Material",
                            value = Metadata.Material ?? string.Empty
                        }
                    },
                };
                // Mass is parsed in the current culture: "12.5" gives 12.5 where the decimal
                // separator is a dot, while an empty or non-numeric value gives null. Revision
                // fills both nextCoRev and revision.
                return updateInput;
            } 
            else
            {
                GraphQLCodeGen.GatewayTypes.UpdateComponentInput updateInput = new GraphQLCodeGen.GatewayTypes.UpdateComponentInput
                {
                    category = Metadata.Category.Name,
                    imageIds = await GenerateAndUploadImages(),
                    eid = Metadata.EID,
                    name = Metadata.Name,
                    status = Metadata.Status.ToStatusInput(),
                    revisionManaged = true,
                    nextCoRev = Metadata.Revision,
                    revision = Metadata.Revision,
                    archived = false,
                    mass = double.TryParse(Metadata.Mass, out double massValue) ? (double?)massValue : null,
                    description = Metadata.Description,
                };
                return updateInput;
            }
        }

        /// <summary>
        /// Synchronous and uploads no images; only name, status, category and revision are filled.
        /// </summary>
        public GraphQLCodeGen.Types.Component ToGraphQLComponent()
        {
            GraphQLCodeGen.Types.Component cynoviaComponent = new GraphQLCodeGen.Types.Component
            {
                name = Metadata.Name,
                archived = false,
                status = Metadata.Status.ToDesignStatus(),
                category = Metadata.Category.Name,
                revisionValue = Metadata.Revision,
            };

            return cynoviaComponent;
        }
        public async Task SendNameUpdateToCynovia()
        {
            // Only a null ID skips the update; an empty ID still goes on to the query.
            if (Metadata.ID != null)
            {
                // When the lookup fails, IsCynoviaNameTheSame returns false, so the rename is
                // still sent.
                var isCynoviaNameTheSame = await IsCynoviaNameTheSame();
                if (!isCynoviaNameTheSame)
                {
                    Logger.Info($"Updating Name in Cynovia for {Metadata.ID} to {Metadata.Name}");
                    var response = await GatewayClient.UpdateComponentName(id: this.Metadata.ID, component: new GraphQLCodeGen.GatewayTypes.UpdateComponentInput { name = this.Metadata.Name });
                    // Errors are logged and not thrown; a null response is ignored without
                    // logging.
                    if (response != null && response.Errors != null && response.Errors.Any())
                    {
                        var errorList = GatewayClient.GetErrorMessages(response.Errors);
                        Logger.Error($"Error Renaming file in Cynovia: " + string.Join(" , ", errorList));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the query succeeds and the first returned component's name equals
        /// Metadata.Name exactly; each failure path leaves the result false.
        /// </summary>
        public async Task<bool> IsCynoviaNameTheSame()
        {
            // A check to make sure mismatched names aren't uploaded.
            bool isMatch = false;
            var response = await GraphQlClient.GetComponentById(id: this.Metadata.ID);
            if (response != null)
            {
                // A non-null Errors collection counts as failure even when it is empty, and no
                // name comparison is made.
                if (response.Errors != null || response.Data == null)
                {
                    Logger.Error("Error Getting Component from cynovia in IsCynoviaNameTheSame for ID: " + this.Metadata.ID + " Name: " + this.Metadata.Name);

                    if (response.Errors != null)
                    {
                        var errorList = GatewayClient.GetErrorMessages(response.Errors);
                        Logger.Error($"API Errors received: " + string.Join(" , ", errorList));
                    }
                }
                else if (response.Data.componentsByIds.Count == 0)
                {
                    Logger.Error("IsCynoviaNameTheSame query returned 0 components for ID: " + this.Metadata.ID + " Name: " + this.Metadata.Name);
                }
                else if (response.Data.componentsByIds.First().name == Metadata.Name)
                {
                    isMatch = true;
                }
            }
            return isMatch;
        }
        // Misc methods
        public void FileNameBasedUpdateName(bool updateCynovia = false)
        {

            // Example: with the file name ABC-100 and CPN ABC-100, a non-null CustomPropertyName
            // such as Bracket becomes the name; the file name ABC-100-A contains the CPN and
            // becomes the name itself, as does any unrelated file name. Only an exact match with a
            // custom property name gives a result other than the file name.
            if (!String.IsNullOrEmpty(Document.FileNameWithoutExtension) && !String.IsNullOrEmpty(Metadata.Cpn))
            {
                string filename = Document.FileNameWithoutExtension;
                if (filename.Contains(Metadata.Cpn) || Metadata.Cpn.Contains(filename))
                {
                    if (filename == Metadata.Cpn && Metadata.CustomPropertyName != null)
                    {
                        Metadata.Name = Metadata.CustomPropertyName;
                    }
                    else
                    {
                        Metadata.Name = filename;
                    }
                }
                else
                {
                    Metadata.Name = filename;
                }
            }
            else if (!String.IsNullOrEmpty(Document.FileNameWithoutExtension))
            {
                string filename = Document.FileNameWithoutExtension;
                Metadata.Name = filename;
            }
            // Runs whether or not a new name was set above.
            if (updateCynovia)

            { 
                  // The rename on the service is started without awaiting it. This method returns
                  // once the local name is set, and any failure in SendNameUpdateToCynovia never
                  // reaches this caller.
                  _ = Task.Run(() =>
                  {
                      return SendNameUpdateToCynovia();
                  });
            }
        }

        /// <summary>
        /// extension must include its dot: ABC-100 with .step gives ABC-100.step in the chosen
        /// folder.
        /// </summary>
        public string GetExportFilePath(string exportFileName, string extension)
        {
            var exportFilePath = String.Empty;
            if (PdmManager.UseExportFolder)
            {
                // GetDirectoryName drops the last segment of the configured path. For
                // "C:\Exports\Cynovia", the file is written to "C:\Exports".
                exportFilePath = Path.Combine(Path.GetDirectoryName(PdmManager.CynoviaPdmConfig.CynoviaExportsDirectory), exportFileName + extension);
            }
            else
            {
                // Without the export folder option, the file goes beside the open document's local
                // file.
                exportFilePath = Path.Combine(Path.GetDirectoryName(Document.LocalPath), exportFileName + extension);
            }
            return exportFilePath;
        }

        /// <summary>
        /// The incoming isLinked can only be narrowed to false here, never raised to true; for CAD
        /// programs other than those checked it is returned unchanged.
        /// </summary>
        public bool CheckVendorIsStillLinked(bool isLinked, GraphQLCodeGen.Types.Component component)
        {
            if (ApplicationSettings.CADProgram == CADProgram.Solidworks || ApplicationSettings.CADProgram == CADProgram.SolidworksPdm)
            {
                // Any one of the three SWX vendor values is enough to keep the link.
                isLinked = isLinked && (component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.SWX) || component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.SWX_PDM) || component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.SWX_CAD));
            }
            else if (ApplicationSettings.CADProgram == CADProgram.NX)
            {
                isLinked = isLinked && (component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.NX));
            }
            return isLinked; 
        }

        public bool CheckIsLinkedLogic(GraphQLCodeGen.Types.Component component)
        {
            // Only the remote name is trimmed, so a remote " Bracket " matches a local "Bracket",
            // but a local "Bracket " never matches.
            bool isLinked = (component.name.Trim() == Metadata.Name);
            isLinked = isLinked && (component.id == Metadata.ID);
            isLinked = isLinked && (component.eid == Metadata.EID);
            // ID, EID and the CPN display value must all be equal as well; the first mismatch
            // makes every later check irrelevant.
            isLinked = isLinked && (component.cpn.displayValue == Metadata.Cpn);
            // The vendor test here repeats the one in CheckVendorIsStillLinked.
            if (ApplicationSettings.CADProgram == CADProgram.Solidworks || ApplicationSettings.CADProgram == CADProgram.SolidworksPdm)
            {
                isLinked = isLinked && (component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.SWX) || component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.SWX_PDM) || component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.SWX_CAD));
            }
            else if (ApplicationSettings.CADProgram == CADProgram.NX)
            {
                isLinked = isLinked && (component.vendorInfo.currentVendors.Contains(GraphQLCodeGen.Types.ComponentVendor.NX));
            }
            return isLinked; 
        }

        // This method attempts to rename legacy named files in Cynovia with their CPNs as base solidworks names.
        public async Task HandleLegacyComponentNameUpdatesAsync()
        {
            // The search key is the CPN, so nothing can be looked up without one.
            if (String.IsNullOrEmpty(Metadata.Cpn))
            {
                return;
            }
            Logger.Info("Trying to convert legacy file: " + Metadata.Name + " "+ Metadata.Cpn);
            var searchComponentsResponse = await GatewayClient.SearchByNameOrCpn(Metadata.Cpn);
            string errorMessage = null;
            // Grab possible components that the solidworks name could be.
            var searchComponents = searchComponentsResponse?.Data?.searchComponent;
            // The error message is only built when the search returns no result list; a list in
            // which nothing matches logs nothing.
            if (searchComponents != null)
            {
                // Update from each search result whose CPN matches.
                foreach (var component in searchComponents)
                {
                    // The match is a substring test either way, so a local CPN of 100 matches
                    // ABC-100 and the reverse also holds; every matching result is fetched and
                    // applied in search order.
                    if (component.cpn.Contains(Metadata.Cpn) || Metadata.Cpn.Contains(component.cpn))
                    {
                        // Only the search result's id is used, to fetch the full component record
                        // that Metadata.Update takes.
                        var componentFullInfoResponse = await GraphQlClient.GetComponentByIds(new List<string> { component.id });
                        if (componentFullInfoResponse != null)
                        {
                            var queryComponents = componentFullInfoResponse.Data?.componentsByIds;
                            if (queryComponents != null)
                            {
                                var selectedComponent = queryComponents.FirstOrDefault();
                                if (selectedComponent != null)
                                {
                                    await Metadata.Update(selectedComponent);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Error catching for errors/missing authorisation from Cynovia possibly changing a file's name.
                var errors = searchComponentsResponse?.Errors;
                if (errors != null)
                {
                    errorMessage = "Error handling legacy file renaming in Cynovia:\n" + string.Join(" , ", errors.Select(e => e.Message + "\n")) + "\n\nTry manually linking to update legacy components.";
                }
                else
                {
                    errorMessage = "Error handling legacy file renaming in Cynovia:\nTry manually linking to update legacy components.";
                }
            }
            if (errorMessage != null)
            {
                // Failures are only logged as warnings; the method never throws them to its
                // caller.
                Logger.Warn(errorMessage);
            }
        }

        // To rename and save to a local path.
        public void RenameFileToCPNIfEnabled(string newPath)
        {
            // Example: with the option on, a new path in the folder C:\Parts ending in .part and
            // the CPN ABC-100 becomes C:\Parts\ABC-100.part; the file name passed in is discarded
            // but its folder and extension are kept.
            if (CompanySettings.ShouldRenameFileToCpn)
            {
                var directory = Path.GetDirectoryName(newPath);
                var extension = Path.GetExtension(newPath);
                newPath = directory + "\\" + Metadata.Cpn + extension;
            }
            // No save happens when the final path is empty or is exactly the document's current
            // local path, compared case-sensitively.
            if (string.IsNullOrEmpty(newPath) || newPath == Document.LocalPath)
            {
                return;
            }

            Document.SaveAsLocal(newPath);
        }

        public void UpdateCustomProperties()
        {
            // Properties are reloaded before UpdateName runs, and UpdateName is called with
            // updateCynovia left false.
            Metadata.GetCustomProperties();
            UpdateName();
        }
    }
}
