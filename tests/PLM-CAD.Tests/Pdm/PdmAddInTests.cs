/*
 * Tests SolidworksPdmManager against an EdmVault5 vault created in a per-instance temp folder. The
 * manager comes from FormatterServices.GetUninitializedObject, so no constructor runs, and the
 * test constructor and each test assign the Logger, component manager, container and company that
 * the exercised jobs need. InVault adds a file to the vault root and sets its card variables, and
 * Document mocks a SOLIDWORKS document whose single component carries the given metadata. One test
 * publishes a file-opened event after GetPluginObjects and checks what the document receives. The
 * other checks out two parts, one already locked by another user, then batch-checks them in and
 * compares PDM states and versions.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using EdmLib;
using Moq;
using NLog;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Pdm.Config;
using PLM_CAD.Core.Models.Release;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD_SWX;
using PLM_CAD_SWX.Events;
using PLM_CAD_SWX.Models.Documents;
using Prism.Events;
using SolidWorks.Interop.sldworks;
using SolidworksAdvancedPDMAdd_In;
using SolidworksAdvancedPDMAdd_In.Extensions;
using Unity;
using Xunit;
using IConfiguration = PLM_CAD.Core.Models.Components.IConfiguration;

namespace PLM_CAD.Tests.Pdm
{
    /// <summary>
    /// The PDM add-in (008) on the vault stand-in. Mono can't compile a method that calls WPF's
    /// MessageBox, and the add-in's constructor, GetAddInInfo, HandleCommand, both mappers' ReadConfig
    /// and SolidworksPdmFile.SetState do; so the add-in is made here without its constructor, with the
    /// logger the constructor sets, and the jobs that stay clear of those methods run.
    /// </summary>
    public class PdmAddInTests : IDisposable
    {
        /// <summary>
        /// The folder is unique to each test instance; Dispose deletes it recursively, vault files
        /// included.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "pdm-" + Guid.NewGuid().ToString("N"));
        private readonly IEdmFolder8 vault;
        private readonly IUnityContainer container = new UnityContainer();
        /// <summary>
        /// GetUninitializedObject leaves every field at its default and skips the constructor, so
        /// any member a job reaches must be assigned before that job runs.
        /// </summary>
        private readonly SolidworksPdmManager pdm = (SolidworksPdmManager)FormatterServices.GetUninitializedObject(typeof(SolidworksPdmManager));

        public PdmAddInTests()
        {
            // The vault name is GUID-based too, so separate test instances never share a vault.
            vault = EdmVault5.CreateVault("Vault-" + Guid.NewGuid().ToString("N"), dir);
            var app = new SldWorks();
            container.RegisterInstance(app);
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            pdm.Logger = LogManager.GetCurrentClassLogger();
            // The component manager is built on this test's container and app, so it resolves the
            // same event aggregator the tests publish on.
            pdm.SolidworksComponentManager = new SolidworksComponentManager(container, app);
        }

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>A file added to the vault's root folder, with its variables.</summary>
        private EdmFile InVault(string name, params (string, string)[] variables)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, name);
            // The file is added to the root folder, and GetFile then finds it by bare name.
            vault.AddFile2(0, path, out _, "", 0);
            var file = (EdmFile)vault.GetFile(name);
            foreach (var (variable, value) in variables)
            {
                // Each name/value pair is set under the configuration name "@" through the file's
                // variable enumerator.
                file.GetEnumeratorVariable("").SetVar(variable, "@", value);
            }
            return file;
        }

        /// <summary>A SOLIDWORKS document at that path with one component whose metadata is given.</summary>
        private static Mock<ISolidworksDocument> Document(string path, IMetadata metadata)
        {
            // SetupProperty makes PdmFile and LocalPath keep what is assigned, so a PdmFile set by
            // the manager or by a test can be read back; LocalPath starts at the given path.
            var document = new Mock<ISolidworksDocument>().SetupProperty(d => d.PdmFile).SetupProperty(d => d.LocalPath, path);
            var component = new Mock<IComponent>();
            component.Setup(c => c.ActiveConfiguration.Metadata).Returns(metadata);
            document.Setup(d => d.ComponentInstances).Returns(new ObservableCollection<IComponent> { component.Object });
            return document;
        }

        [Fact]
        public void AVaultDocumentThatOpensGetsItsPdmFileAndThePartNumberAsItsEid()
        {
            InVault("p.SLDPRT", ("Part Number", "PN-7"), ("Revision", "B"));
            // EID starts empty and is a tracked property, so a value written by the manager shows
            // up in the assertion.
            var metadata = new Mock<IMetadata>().SetupProperty(m => m.EID, "").Object;
            var document = Document(Path.Combine(dir, "p.SLDPRT"), metadata).Object;
            var config = new Mock<ICynoviaPdmConfig>();
            // The base directory is the vault folder, so the opened document's path lies under it.
            config.Setup(c => c.CynoviaPdmBaseDirectory).Returns(dir);
            container.RegisterInstance(new Mock<IApplicationSettings>().Object);
            container.RegisterInstance(new Mock<ICynoviaGraphQlClient>().Object);
            container.RegisterInstance(new Mock<IGatewayClient>().Object);
            container.RegisterInstance(new Mock<IReleaseManager>().Object);
            // These instances are what GetPluginObjects and the open handler resolve from the
            // container.
            container.RegisterInstance(Mock.Of<IPdmManager>(m => m.CynoviaPdmConfig == config.Object));
            // The company's settings are WPF-typed (Mono can't make them): the company is given, as a
            // second command finds it.
            pdm.Container = container;
            pdm.Company = new Mock<ICompany>().Object;

            // GetPluginObjects runs before the publish, so its subscriptions exist when the event
            // fires.
            pdm.GetPluginObjects();
            container.Resolve<IEventAggregator>().GetEvent<SOLIDWORKSPdmFileOpened>().Publish(document);

            var file = Assert.IsType<SolidworksPdmFile>(document.PdmFile);
            // EID takes the "Part Number" variable and Revision the "Revision" variable; a newly
            // added file is in state "New" and checked in.
            Assert.Equal(("PN-7", "B", "New", ComponentPdmState.CheckedIn), (metadata.EID, file.Revision, file.State, file.PdmState));
        }

        [Fact]
        public async Task CheckOutLocksPartsWithTheirDrawingsAndTheBatchCheckInMakesNewVersions()
        {
            EdmFile part = InVault("p.SLDPRT"), drawing = InVault("p.SLDDRW"), other = InVault("q.SLDPRT");
            // Locking under another user from another path makes q.SLDPRT locked to this user
            // during check-out.
            other.Lock("someone", @"C:\elsewhere\q.SLDPRT");
            var configs = new[] { part, other }.Select(f =>
            {
                string path = f.GetLocalPath(0);
                // Each part's drawing path is its path with the extension changed, so p.SLDPRT
                // leads to p.SLDDRW, which is in the vault, while q.SLDDRW is not.
                var metadata = Mock.Of<IMetadata>(m => m.DrawingDocumentPath == Path.ChangeExtension(path, ".SLDDRW"));
                var document = Document(path, metadata).Object;
                // Each document's PdmFile is wired to its vault file by hand, in place of the open
                // event used in the first test.
                document.PdmFile = new SolidworksPdmFile(document, f, vault);
                return Mock.Of<IConfiguration>(c => c.Document == document && c.Metadata == metadata);
            }).ToList();

            await pdm.CheckOut(configs);
            // The part becomes CheckedOut while the other-user file stays Locked; the drawing
            // being locked by the current user shows check-out took it along.
            Assert.Equal(new[] { ComponentPdmState.CheckedOut, ComponentPdmState.Locked }, configs.Select(c => c.Document.PdmFile.PdmState).ToArray());
            Assert.Equal(Environment.UserName, drawing.LockedByUser.Name);

            configs.BatchCheckInFiles(pdm);
            Assert.Equal(new[] { ComponentPdmState.CheckedIn, ComponentPdmState.Locked }, configs.Select(c => c.Document.PdmFile.PdmState).ToArray());
            // Check-in raises the part and its drawing to version 2, while the file locked
            // elsewhere stays at 1.
            Assert.Equal((2, 2, 1), (part.Version, drawing.Version, other.Version));
        }
    }
}
