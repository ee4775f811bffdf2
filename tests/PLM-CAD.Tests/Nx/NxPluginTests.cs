/*
 * Builds a Unity container with the host session objects, a singleton event aggregator, the NX
 * component manager and repo, a mock PDM manager and a mock property-name resolver. The tests then
 * drive the plug-in against Part objects made at temp paths. The first test has NxMetadata write
 * product attributes under the active parameter-table configuration and reads them back through a
 * fresh NxMetadata, then shows that another configuration sees none of them. The second test signs
 * in, opens two drawing parts, and checks the drawing event, the empty base component, and that
 * the repo closes and reopens the displayed parts in order.
 */
using System;
using System.IO;
using System.Linq;
using Moq;
using NXOpen;
using NXOpen.UF;
using NXOpen.Utilities;
using PLM_CAD.Core.Enum_e;
using PLM_CAD.Core.Events;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using PLM_CAD_NX.Models;
using PLM_CAD_NX.Models.Component;
using Prism.Events;
using Unity;
using Xunit;

namespace PLM_CAD.Tests.Nx
{
    /// <summary>
    /// The NX plug-in's jobs that stay clear of WPF, in a container registered as the NX core
    /// module does, on the NX stand-in's session. A tree node can't be made here: the core's root
    /// row and the metadata's Name setter go through the WPF dispatcher.
    /// </summary>
    public class NxPluginTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh container; the
        /// session comes from the static GetSession, so it is shared across tests.
        /// </summary>
        private readonly IUnityContainer container = new UnityContainer();
        private readonly Session session = Session.GetSession();

        public NxPluginTests()
        {
            container.RegisterInstance(session);
            container.RegisterInstance(UI.GetUI());
            container.RegisterInstance(UFSession.GetUFSession());
            container.RegisterInstance(UFSession.GetUFSession().GetObjectManager());
            // These are registered as singletons so the manager, the repo and the test resolve the
            // same aggregator, and events published here reach the manager's subscribers.
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IComponentManager, NxComponentManager>();
            container.RegisterSingleton<IComponentRepo, NxComponentRepo>();
            container.RegisterInstance(Mock.Of<IPdmManager>());
            // The company's property names (the real manager reads company settings, which Mono can't make).
            var names = new Mock<ICustomPropertiesManager>();
            // A field resolves to the literal prefix followed by its enum name, so Cpn becomes the
            // prefix plus "Cpn", which is the attribute title checked in the first test.
            names.Setup(m => m.GetResolvedPropertyName(It.IsAny<CustomPropertyField>())).Returns((CustomPropertyField f) => "Cynovia" + f);
            // This is the inverse of the line above: strip the prefix and parse the rest as a
            // CustomPropertyField. Any name that is not an enum member yields null.
            names.Setup(m => m.ResolvePropertyField(It.IsAny<string>())).Returns((string n) => Enum.TryParse(n.Replace("Cynovia", ""), out CustomPropertyField f) ? f : (CustomPropertyField?)null);
            container.RegisterInstance(names.Object);
        }

        private static Part NewPart(bool drawing = false)
        {
            var part = new Part(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prt"));
            // Only drawing parts get a current sheet; in the second test that sheet is what raises
            // DrawingLoadedEvent.
            part.DrawingSheets.CurrentDrawingSheet = drawing ? new DrawingSheet() : null;
            return part;
        }

        /// <summary>
        /// The configuration mock reports a ConfigurationCount equal to the total across the part's
        /// parameter tables; for example, one table with "Short" and "Long" gives 2.
        /// </summary>
        private NxMetadata Metadata(Part part) =>
            new NxMetadata(part, container, Mock.Of<IConfiguration>(c => c.Document.ConfigurationCount == part.ParameterTables.Sum(t => t.GetNumberOfConfigurations())));

        [Fact]
        public void TheProductAttributesGoToThePartUnderTheActiveConfigurationAndReadBack()
        {
            var part = NewPart();
            part.Bodies.Add(new Body { Mass = 2.5 });
            part.ParameterTables.Add(new ParameterTable("Short", "Long"));
            // Index 1 activates "Long", so every attribute written below gets a title beginning
            // "Long ".
            part.ParameterTables[0].ActivateConfiguration(1, true);
            var written = Metadata(part);
            written.Cpn = "PRT-0001";
            written.Revision = "B";
            written.Status = Status.PROTOTYPE;
            written.Description = "Bracket";
            written.ID = "c1";
            written.Category = new Category((ICompanySettings)null) { Name = "Fasteners" };
            // Nothing reaches the part until WriteToFile; the property setters above only fill the
            // metadata object.
            written.WriteToFile();

            // Every attribute must be in the fixed category, locked, and titled with the active
            // configuration name, a space, and the resolved property name.
            Assert.All(part.GetUserAttributes(), a => Assert.True(a.Category == "Cynovia Attributes" && a.Locked && a.Title.StartsWith("Long Cynovia")));
            Assert.Contains(part.GetUserAttributes(), a => a.Title == "Long CynoviaCpn" && a.StringValue == "PRT-0001");
            // A new NxMetadata reads back from the part itself rather than from the fields of the
            // written object.
            var read = Metadata(part);
            read.GetCustomProperties();
            Assert.Equal(("PRT-0001", "B", Status.PROTOTYPE, "Bracket", "c1"), (read.Cpn, read.Revision, read.Status, read.Description, read.ID));
            // Mass comes from the single body's 2.5, read back as a string.
            Assert.Equal("2.5", read.Mass);

            // The other configuration has none of them.
            part.ParameterTables[0].ActivateConfiguration(0, true);
            // With "Short" active, attributes titled "Long …" don't belong to this configuration,
            // so nothing is read and ID stays null.
            var other = Metadata(part);
            other.GetCustomProperties();
            Assert.Null(other.ID);
        }

        [Fact]
        public void ADrawingLeavesNoTreeAndTheFilesCloseAndReopenAroundAPdmAction()
        {
            var events = container.Resolve<IEventAggregator>();
            bool? drawingLoaded = null;
            events.GetEvent<DrawingLoadedEvent>().Subscribe(d => drawingLoaded = d);
            var manager = container.Resolve<IComponentManager>();
            // Handlers are attached before SignedIn is published and before any part opens, so the
            // opens below are seen by the manager.
            manager.AttachEventHandlers();
            events.GetEvent<SignedIn>().Publish();
            Part first = NewPart(true), second = NewPart(true);
            foreach (var part in new[] { first, second })
            {
                // AllowAdditional keeps the first part displayed while the second opens, and the
                // second, opened last, becomes the work part.
                session.Parts.OpenActiveDisplay(part.FullPath, DisplayPartOption.AllowAdditional, out _);
            }
            var repo = container.Resolve<IComponentRepo>();
            Assert.True(drawingLoaded);
            Assert.Null(repo.BaseComponent);

            // Every displayed part closes, and their paths return in display order in
            // OtherDocumentPaths.
            var closed = repo.CloseAllComponentsFiles();
            Assert.Empty(session.Parts.GetDisplayedParts());
            Assert.Equal(new[] { first.FullPath, second.FullPath }, closed.OtherDocumentPaths);

            // Reopening follows that order, so second ends up as the work part again, as it was
            // before closing.
            repo.ReopenClosedComponents(closed);
            Assert.Equal(new BasePart[] { first, second }, session.Parts.GetDisplayedParts());
            Assert.Same(second, session.Parts.Work);
        }
    }
}
