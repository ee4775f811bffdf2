/*
 * Drives SolidworksComponentManager, SolidworksComponentRepo, SolidworksMetadata and the
 * document-type extensions against an SldWorks instance. The container holds that app, a singleton
 * event aggregator and the repo. Each test instance gets its own temp folder, created in the
 * constructor and deleted in Dispose, where OnDisk writes empty files for the app to open. The
 * tests cover how long event handlers stay attached, the reopen order after a check-in, writing
 * custom properties, and mapping host document types onto the core's DocumentType.
 */
using System;
using System.IO;
using System.Linq;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Repositories;
using PLM_CAD.Core.WPF.Events;
using PLM_CAD_SWX;
using PLM_CAD_SWX.Extensions;
using PLM_CAD_SWX.Models.Documents;
using Prism.Events;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using Unity;
using Xunit;
using Configuration = SolidWorks.Interop.sldworks.Configuration;

namespace PLM_CAD.Tests.Swx
{
    /// <summary>
    /// The SOLIDWORKS add-in's own classes on the host stand-in, in a container registered as the
    /// add-in's bootstrapper and module do. Paths that reach WPF (every component, document and
    /// configuration, and the settings) do not run under Mono.
    /// </summary>
    public class SwxTests : IDisposable
    {
        /// <summary>
        /// A new app is made per test instance, so documents opened in one test are not seen by
        /// another.
        /// </summary>
        private readonly SldWorks app = new SldWorks();
        private readonly IUnityContainer container = new UnityContainer();
        private readonly string dir = Path.Combine(Path.GetTempPath(), "swx-" + Guid.NewGuid().ToString("N"));

        public SwxTests()
        {
            Directory.CreateDirectory(dir);
            container.RegisterInstance(app);
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            // The repo is a singleton, so the cast in the reopen test gets the same instance the
            // container would hand anywhere else.
            container.RegisterSingleton<IComponentRepo, SolidworksComponentRepo>();
        }

        public void Dispose() => Directory.Delete(dir, true);

        /// <summary>A file of that name in the test folder, as the host finds one on disk.</summary>
        private string OnDisk(string name)
        {
            var path = Path.Combine(dir, name);
            File.WriteAllText(path, "");
            return path;
        }

        [Fact]
        public void ManagerFollowsTheHostsFileEventsUntilSignOut()
        {
            var drawing = OnDisk("a.SLDDRW");
            var manager = new SolidworksComponentManager(container, app);
            var events = container.Resolve<IEventAggregator>();
            int opened = 0, sourceChanged = 0;
            events.GetEvent<FileOpenPostNotify>().Subscribe(() => opened++);
            events.GetEvent<SourceChanged>().Subscribe(changed => sourceChanged += changed ? 1 : 0);
            app.DocumentVisible(false, (int)swDocumentTypes_e.swDocDRAWING);
            int errors = 0, warnings = 0;

            // Attaching twice must not double the handlers: one open and close below still counts
            // exactly 1 of each event.
            manager.AttachEventHandlers();
            manager.AttachEventHandlers();
            app.OpenDoc6(drawing, (int)swDocumentTypes_e.swDocDRAWING, 0, "", ref errors, ref warnings);
            app.CloseDoc(drawing);
            // One drawing open gives one FileOpenPostNotify, and the close gives one SourceChanged
            // carrying true.
            Assert.Equal((1, 1), (opened, sourceChanged));
            Assert.True(manager.EventsAttached);

            // After Signedout the handlers are gone, so the same open and close leave both counts
            // at 1.
            events.GetEvent<Signedout>().Publish();
            app.OpenDoc6(drawing, (int)swDocumentTypes_e.swDocDRAWING, 0, "", ref errors, ref warnings);
            app.CloseDoc(drawing);
            Assert.Equal((1, 1), (opened, sourceChanged));
            // EventsAttached is read through the interface to check the value the core code sees.
            Assert.False(((IComponentManager)manager).EventsAttached);
        }

        [Fact]
        public async System.Threading.Tasks.Task AfterACheckInTheClosedDocumentsReopenWithTheActiveOneOnTop()
        {
            string part = OnDisk("p.SLDPRT"), drawing = OnDisk("d.SLDDRW"), assembly = OnDisk("a.SLDASM");
            var repo = (SolidworksComponentRepo)container.Resolve<IComponentRepo>();

            // Other documents are listed as part then drawing, with the assembly as the active
            // one.
            await repo.ReopenClosedComponents(new CloseDocumentItems { OtherDocumentPaths = new[] { part, drawing }, ActiveDocumentPath = assembly });

            var documents = ((object[])app.GetDocuments()).Cast<ModelDoc2>();
            // GetDocuments lists the others in the given order and the active one last; GetType
            // returns swDocumentTypes_e values, so part is 1, assembly 2 and drawing 3.
            Assert.Equal(new[] { (part, 1), (drawing, 3), (assembly, 2) }, documents.Select(d => (d.GetPathName(), d.GetType())));
            // The active path is opened last, which leaves it as the active document.
            Assert.Equal(assembly, app.IActiveDoc2.GetPathName());
        }

        [Fact]
        public void CustomPropertiesAreWrittenToTheConfigurationAndReadBack()
        {
            var part = app.NewDocument(swDocumentTypes_e.swDocPART, Path.Combine(dir, "p.SLDPRT"));
            var metadata = new SolidworksMetadata(part, container, null);
            var properties = ((Configuration)part.GetActiveConfiguration()).CustomPropertyManager;

            // Deleting before adding sets the value even when the property already exists; the
            // next line overwrites it with "100-2".
            metadata.DeleteAndAddCustomTextProperty("CynoviaCPN", "100-1", properties);
            metadata.SetSWXPropertyValue("CynoviaCPN", "100-2", properties);
            // Setting a name that doesn't exist creates nothing, which is why only two properties
            // remain.
            metadata.SetSWXPropertyValue("Missing", "x", properties);
            // An existing property is left alone, so "ignored" never replaces "100-2"; the next
            // call creates the missing Description.
            metadata.CreateCustomPropertyIfMissing("CynoviaCPN", "ignored", properties);
            metadata.CreateCustomPropertyIfMissing("Description", "bolt", properties);

            // Exactly two configuration properties remain, in the order they were created.
            Assert.Equal(new[] { "CynoviaCPN=100-2", "Description=bolt" },
                metadata.GetAllProperties(CustomPropertyType.Configuration).Select(p => p.Name + "=" + p.Value));
            Assert.Equal("100-2", metadata.GetSWXPropertyValue("CynoviaCPN", properties));
        }

        [Fact]
        public void DocumentTypesMeetOnTheCoresNames()
        {
            var assembly = (AssemblyDoc)app.NewDocument(swDocumentTypes_e.swDocASSEMBLY);
            // The component comes from a part that was never saved, yet GetSWType still reports
            // Part without a path.
            var unsaved = assembly.AddComponent(app.NewDocument(swDocumentTypes_e.swDocPART));

            Assert.Equal(DocumentType.Drawing, app.NewDocument(swDocumentTypes_e.swDocDRAWING).ConvertSWXDocType());
            Assert.Equal(DocumentType.Assembly, assembly.ConvertSWXDocType());
            Assert.Equal(DocumentType.Part, unsaved.GetSWType());
            // Path mapping goes by extension regardless of letter case, and an extension the host
            // doesn't own, such as .step, maps to None.
            Assert.Equal(DocumentType.Drawing, IComponent2Extension.GetSwTypeFromPath(@"C:\p\x.slddrw"));
            Assert.Equal(DocumentType.None, IComponent2Extension.GetSwTypeFromPath(@"C:\p\x.step"));
        }
    }
}
