using System.Collections.ObjectModel;
using System.Windows;
using CommonServiceLocator;
using Moq;
using PLM_CAD.Core.Models;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.Modules;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.ViewModels;
using Prism.Modularity;
using Prism.Unity;
using Unity;
using Xunit;

namespace PLM_CAD.Tests.Core
{
    /// <summary>
    /// The pull part popup's table in a container the core module registered at the bootstrapper's
    /// start; the popup builds its table's view model over the popup manager it gets from the
    /// service locator, the one its own view model resolves.
    /// </summary>
    public class PullPartPopupTests
    {
        private class Bootstrapper : UnityBootstrapper
        {
            protected override DependencyObject CreateShell() => null;

            protected override IModuleCatalog CreateModuleCatalog() => new ModuleCatalog().AddModule<CoreModule>();

            /// <summary>The CAD program's module registers the settings the core module initializes.</summary>
            protected override void ConfigureContainer()
            {
                base.ConfigureContainer();
                Container.RegisterInstance(Mock.Of<IApplicationSettings>());
            }
        }

        private static IComponent Row(IMetadata metadata, IAssemblyRowData rowData) =>
            Mock.Of<IComponent>(c => c.ActiveConfiguration == Mock.Of<IConfiguration>(cf => cf.Metadata == metadata) && c.AssemblyRowData == rowData && c.IsTableItemChecked);

        [Fact]
        public void RemovingTheSelectedRowUnchecksItAndGivesItBackItsPreviousCategory()
        {
            var bootstrapper = new Bootstrapper();
            bootstrapper.Run();
            var popupManager = ServiceLocator.Current.GetInstance<IPopupManager>();
            Assert.Same(bootstrapper.Container.Resolve<IPopupManager>(), popupManager);

            var previous = new Category(null) { Code = "910", Name = "Bolt" };
            var metadata = new Mock<IMetadata>().SetupAllProperties().Object;
            metadata.PreviousCategory = previous;
            metadata.Category = new Category(null) { Code = "920", Name = "Nut" };
            var rowData = new Mock<IAssemblyRowData>().SetupAllProperties().Object;
            rowData.IsSelected = true;
            var row = Row(metadata, rowData);
            var other = Row(Mock.Of<IMetadata>(), Mock.Of<IAssemblyRowData>());
            popupManager.TableItems = new ObservableCollection<IComponent> { row, other };
            popupManager.SelectedRow = row;

            new PullPartPopupTableViewModel(popupManager).RemoveTableItemCommand.Execute();

            Assert.Equal(new[] { other }, popupManager.TableItems);
            Assert.False(row.IsTableItemChecked);
            Assert.False(rowData.IsSelected);
            Assert.Same(previous, metadata.Category);
        }
    }
}
