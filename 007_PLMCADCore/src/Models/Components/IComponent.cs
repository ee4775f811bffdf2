/*
 * Models the component tree of open CAD documents. ComponentHelper walks any IComponent tree depth
 * first to collect or test descendants. Category wraps a GraphQL category record for display and
 * cloning. The abstract Component base keeps a node's parent, its child collection and its
 * tree-table row state, and resolves shared services from the Unity container. A component
 * registers itself in the component repository when constructed, and on Close it unlinks itself
 * from that repository, its parent and its configuration. Expanding a row starts a cancellable
 * background check of whether the shown children are up to date.
 */
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Repositories;
using Cynovia.GraphQl.Client;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;
using Unity;
using Cynovia.GraphQl.Client.Extensions;
using System.Windows.Interop;
using System.Windows;
using System.Windows.Forms;

namespace PLM_CAD.Core.Models.Components
{
    /// <summary>
    /// Every walk here casts each child to T, so all descendants must be T or the cast throws.
    /// </summary>
    public static class ComponentHelper
    {
        /// <summary>
        /// Gets all children.
        /// </summary>
        /// <typeparam name="T">The type parameter.</typeparam>
        /// <param name="item">The item.</param>
        /// <param name="addParent">If true, adds the input item to the search result.</param>
        /// <returns>T[].</returns>
        public static T[] GetAllChildren<T>(T item, bool addParent = false) where T : IComponent
        {
            var internalLst = new List<T>();

            if (addParent)
                internalLst.Add(item);

            // Declared as null first so that the lambda can call itself by name.
            Action<T, List<T>> drillDownFunc = null;

            // Pre-order: each child is added before its own descendants. For root R with child A
            // (child A1) and child B the result is A, A1, B, with R first only when addParent is
            // set.
            drillDownFunc = (T parentItem, List<T> lst) =>
            {
                foreach (var i in parentItem.Children)
                {
                    internalLst.Add((T)i);
                    drillDownFunc((T)i, internalLst);
                }
            };

            drillDownFunc(item, internalLst);

            return internalLst.ToArray();
        }


        /// <summary>
        /// A root returns itself. Otherwise the method climbs Parent links and returns the last
        /// non-null one; for C under B under A, it steps to B, then to A, and returns A. A node
        /// with IsRoot false and no parent yields null, because result never leaves its default.
        /// </summary>
        public static IComponent GetTopParent(this IComponent component)
        {
            var result = default(IComponent);

            if (component.IsRoot)
            {
                return component;
            }

            var parent = component;

            // The condition reads the next parent before each step, so the loop ends with parent
            // on the topmost node.
            for (IComponent node = parent.Parent; node != null; node = parent?.Parent)
            {
                parent = parent?.Parent;
                result = parent;
            }
            return result;
        }

        /// <summary>
        /// recursively gets all children of an item that match a specific condition. The objects access all data stored in the item class
        /// so we can check the propety value within the condition. 
        /// </summary>
        /// <typeparam name="T">The type parameter.</typeparam>
        /// <param name="item">The item.</param>
        /// <param name="addParent">If true, adds the input item to the search result.</param>
        /// <returns>T[].</returns>
        public static T[] GetAllChildren<T>(T item, Predicate<T> condition, bool addParent = false) where T : IComponent
        {
            var returnBool = false;
            var internalLst = new List<T>();
            var internalMatchLst = new List<T>();

            if (addParent)
            {
                internalLst.Add(item);
                returnBool = condition(item);
            }

            Action<T, List<T>> drillDownFunc = null;

            // The shared returnBool holds the latest condition result, and any call that starts
            // while it is true returns without visiting anything.
            drillDownFunc = (T parentItem, List<T> lst) =>
            {
                if (returnBool)
                    return;
                foreach (var i in parentItem.Children)
                {
                    internalLst.Add((T)i);
                    // Each child's subtree is walked before the child itself is tested, so a
                    // child's match can be recorded after matches found beneath it.
                    drillDownFunc((T)i, internalLst);
                    returnBool = condition((T)i);
                    if (returnBool)
                    {
                        internalMatchLst.Add((T)i);
                    }
                }
            };

            drillDownFunc(item, internalLst);

            return internalMatchLst.ToArray();
        }


        /// <summary>
        /// Recursivly calls all children for their children, if any option returns true it returns true
        /// </summary>
        /// <typeparam name="T">The type parameter. Must be IComponnet</typeparam>
        /// <param name="item">The item.</param>
        /// <param name="condition">The condition.</param>
        /// <param name="addParent">if set to <c>true</c> [add parent].</param>
        /// <returns><c>true</c> if an item matches the condition, <c>false</c> otherwise.</returns>
        public static bool MatchConditionOnAllChildren<T>(T item, Predicate<T> condition, bool addParent = false) where T : IComponent
        {
            var returnBool = false;
            var internalLst = new List<T>();

            if (addParent)
            {
                internalLst.Add(item);
                returnBool = condition(item);
            }

            Action<T, List<T>> drillDownFunc = null;

            // As in the filtering overload, each child is tested after its own subtree, and calls
            // that start while returnBool is true return at once.
            drillDownFunc = (T parentItem, List<T> lst) =>
            {
                if (returnBool)
                    return;
                foreach (var i in parentItem.Children)
                {
                    internalLst.Add((T)i);
                    drillDownFunc((T)i, internalLst);
                    // The method returns whichever test ran last; a true result only breaks out of
                    // the current sibling loop.
                    returnBool = condition((T)i);
                    if (returnBool)
                    {
                        break;
                    }
                }
            };

            drillDownFunc(item, internalLst);

            return returnBool;
        }
    }

    /// <summary>
    /// Client-side copy of a category record, plus CompanySettings, which CPN display formatting
    /// needs.
    /// </summary>
    public class Category : ICloneable
    {
        public ICompanySettings CompanySettings { get; set; }

        /// <summary>
        /// A null code, shortName or type becomes an empty string, null specs or tags become empty
        /// lists, and a missing allowed flag becomes false. Name is copied as it comes.
        /// </summary>
        public Category(GraphQLCodeGen.Types.Category category, ICompanySettings companySettings)
        {
            CompanySettings = companySettings;
            Name = category.name;
            Code = category.code ?? string.Empty;
            ShortName = category.shortName ?? string.Empty;
            IsAllowedInPart = category.isAllowedInPartAndAssembly.GetValueOrDefault();
            Type = category.type ?? string.Empty;
            UnitOfMeasure = category.unitOfMeasure.ToString();
            Specifications = category.specs == null ? new List<Specification>() : category.specs.Select(v => new Specification(v)).ToList();
            Tags = category.tags == null ? new List<string>() : category.tags.Select(v => v.ToString()).ToList();
        }

        /// <summary>
        /// Leaves every member except CompanySettings unset; Clone fills them in through an object
        /// initializer.
        /// </summary>
        public Category(ICompanySettings companySettings)
        {
            CompanySettings = companySettings;
        }

        public string Code { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Code followed by one X per CounterLength digit, then the name; Code "ELC", CounterLength
        /// 4 and Name "Resistor" give "ELCXXXX : Resistor". A null or empty code gives Name alone.
        /// </summary>
        public string TwoVariableCPNDisplayName { get {
                if (string.IsNullOrEmpty(Code))
                {
                    return Name;
                }
                string counter = "";
                for (int i = 0; i < CompanySettings.CounterLength; i++)
                {
                    counter += "X";
                }
                return Code + counter + " : " + Name;
            } }

        /// <summary>
        /// Code "ELC" with Name "Resistor" gives "(ELC) - Resistor"; a null or empty code gives
        /// Name alone.
        /// </summary>
        public string DisplayNameWithPrefix
        {
            get
            {
                if (Code == null || Code == string.Empty)
                {
                    return Name;
                }
                else
                {
                    return "(" + Code + ") - " + Name;
                }
            }
        }
        public string ShortName { get; set; }
        public string Type { get; set; }
        public bool IsAllowedInPart { get; set; }
        public string UnitOfMeasure { get; set; }
        public List<Specification> Specifications { get; set; }

        public List<string> Tags { get; set; }

        /// <summary>
        /// Specifications and Tags go into new list instances, so adding to or removing from the
        /// clone's lists leaves the source lists as they were. Name is copied with a plain
        /// ToString, so a null Name throws here, while the other strings fall back to empty.
        /// </summary>
        public object Clone()
        {
            return new Category(this.CompanySettings)
            {
                Name = this.Name.ToString(),
                Code = Code,
                ShortName = this.ShortName?.ToString() ?? string.Empty,
                IsAllowedInPart = IsAllowedInPart,
                Type = this.Type?.ToString() ?? string.Empty,
                UnitOfMeasure = this.UnitOfMeasure?.ToString() ?? string.Empty,
                Specifications = new List<Specification>(this.Specifications),
                Tags = new List<string>(Tags)
            };
        }
    }

    /// <summary>
    /// Subclasses supply the document, the active configuration, the instance ID and event wiring;
    /// this base class keeps tree links, row state and traversals.
    /// </summary>
    public abstract class Component : BindableBase, IComponent
    {
        private IAssemblyRowData assemblyRowData;

        public abstract IConfiguration ActiveConfiguration { get; set; }

        public abstract IDocument Document { get; set; }

        public Unity.IUnityContainer Container { get; }
        protected NLog.ILogger Logger { get; set; }

        public abstract bool ExcludeFromBOM { get; }

        public virtual bool HasChildren => Children.Any();

        public bool ChildrenLoaded { get; set; }

        public virtual ObservableCollection<IComponent> Children { get; } = new ObservableCollection<IComponent>();

        /// <summary>
        /// Set once in the constructor; a null parent marks a top-level row, which the constructor
        /// makes visible.
        /// </summary>
        public IComponent Parent { get; }

        public IAssemblyRowData AssemblyRowData
        {
            get => assemblyRowData;
            set => SetProperty(ref assemblyRowData, value);
        }

        private string name = string.Empty;

        public virtual string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public bool IsRoot
        {
            get => isRoot;
            set => SetProperty(ref isRoot, value);
        }

        public virtual bool SuppressionState
        {
            get => suppressionState;
            set => SetProperty(ref suppressionState, value);
        }

        /// <summary>
        /// These service properties call Resolve on every read instead of caching, so they depend
        /// on Container having been assigned.
        /// </summary>
        public IEventAggregator EventAggregator => this.Container.Resolve<IEventAggregator>();

        protected ICynoviaGraphQlClient GraphQlClient => this.Container.Resolve<ICynoviaGraphQlClient>();

        public ICompanySettings CompanySettings => this.Container.Resolve<ICompanySettings>();

        public IComponentRepo ComponentRepo => this.Container.Resolve<IComponentRepo>();

        public IApplicationSettings ApplicationSettings => this.Container.Resolve<IApplicationSettings>();


        public abstract string InstanceId { get; }



        public bool IsTableItemSelected
        {
            get => isTableItemSelected;
            set => SetProperty(ref isTableItemSelected, value);
        }
        
        public bool IsTableItemChecked
        {
            get => isTableItemChecked;
            set => SetProperty(ref isTableItemChecked, value);
        }

        private bool isRoot;
        private bool suppressionState;
        private bool isTableItemSelected;
        private bool isTableItemChecked;


        #region Constructors
        /// <summary>
        /// Container must be set before ComponentRepo is read, because that property resolves
        /// through it. Each new component is added to ComponentRepo.AllComponents here, before any
        /// subclass constructor body runs.
        /// </summary>
        protected Component(IComponent parent, IUnityContainer container)
        {
            this.Container = container;
            this.Parent = parent;
            this.AssemblyRowData = new AssemblyRowData(this);
            if (this.Parent == null)
            {
                AssemblyRowData.IsVisible = true;
            }

            ComponentRepo.AllComponents.Add(this);

            this.Logger = LogManager.GetCurrentClassLogger();
            ChildrenLoaded = false;
        }
        #endregion

        /// <summary>
        /// When the metadata Name changes, the displayed Name is rebuilt as the configuration
        /// metadata name followed directly by InstanceId, with no separator.
        /// </summary>
        public void Metadata_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                Name = ActiveConfiguration.Metadata.Name + InstanceId;
            }
        }

        /// <summary>
        /// Checks every descendant but not this node. ToList takes a snapshot of each level, so
        /// handlers that change Children during the walk do not invalidate the enumeration.
        /// </summary>
        public void CheckAllChildren()
        {
            if (Children != null)
            {
                foreach (var item in Children.ToList())
                {
                    item.AssemblyRowData.IsChecked = true;
                    item.CheckAllChildren();
                }
            }
        }

        public void UncheckAllChildren()
        {
            if (Children != null)
            {
                foreach (var item in Children.ToList())
                {
                    item.AssemblyRowData.IsChecked = false;
                    item.UncheckAllChildren();
                }
            }
        }

        /// <summary>
        /// Lazy pre-order walk that includes this node; each level's Children is copied with ToList
        /// only when the walk reaches it.
        /// </summary>
        public IEnumerable<IComponent> GetAllChildren()
        {
            yield return this;
            foreach (var child in Children.ToList())
            {
                foreach (var c in child.GetAllChildren())
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// Keeps the first component met for each Document.LocalPath, in pre-order, and skips
        /// folder documents among descendants; this node is kept even when it is a folder. Paths
        /// are compared with ordinal string equality.
        /// </summary>
        public IEnumerable<IComponent> GetAllChildrenUnique()
        {
            var documents = new List<IComponent>();
            documents.Add(this);
            foreach (var child in Children.ToList())
            {
                foreach (var component in child.GetAllChildren())
                {
                    if (documents.FirstOrDefault(v => v.Document.LocalPath == component.Document.LocalPath) == null && component.Document.Type != DocumentType.Folder)
                    {
                        documents.Add(component);

                    }
                }
            }

            return documents;
        }


        /// <summary>
        /// Yields only checked nodes but still descends into unchecked ones, so a checked
        /// grandchild under an unchecked child is included.
        /// </summary>
        public IEnumerable<IComponent> GetAllSelectedChildren()
        {
            if (AssemblyRowData.IsChecked)
            {
                yield return this;
            }

            foreach (var child in Children.ToList())
            {
                foreach (var c in child.GetAllSelectedChildren())
                {
                    if (c.AssemblyRowData.IsChecked)
                    {
                        yield return c;
                    }
                }
            }

        }

        /// <summary>
        /// Each recursive call removes repeats only within its own subtree, so the documents list
        /// here removes repeats across siblings. The first checked, non-folder component for each
        /// local path wins.
        /// </summary>
        public IEnumerable<IComponent> GetAllSelectedComponentsUnique()
        {
            var documents = new List<IDocument>();
            if (this.AssemblyRowData.IsChecked && this.Document.Type != DocumentType.Folder)
            {
                documents.Add(this.Document);
                yield return this;
            }
            foreach (var child in Children.ToList())
            {
                foreach (var component in child.GetAllSelectedComponentsUnique())
                {
                    if (component.AssemblyRowData.IsChecked && documents.FindIndex(v => v.LocalPath == component.Document.LocalPath) == -1 && component.Document.Type != DocumentType.Folder)
                    {
                        documents.Add(component.Document);
                        yield return component;
                    }
                }
            }

        }

        /// <summary>
        /// Yields this node's ActiveConfiguration and then every descendant's, with nulls and
        /// repeats as they come.
        /// </summary>
        public IEnumerable<IConfiguration> GetAllActiveChildConfigurations()
        {
            yield return ActiveConfiguration;

            foreach (var child in Children.ToList())
            {
                foreach (var c in child.GetAllChildren())
                {
                    yield return c.ActiveConfiguration;
                }
            }
        }

        /// <summary>
        /// Repeats are judged by configuration metadata Name, not by document, so same-named
        /// configurations from different documents collapse into the first one. A failure for one
        /// component, such as a null Metadata, is logged, and the walk goes on with the next.
        /// </summary>
        public IEnumerable<IConfiguration> GetAllActiveChildConfigurationsUnique()
        {
            var configurations = new List<IConfiguration>();
            configurations.Add(ActiveConfiguration);
            foreach (var child in Children.ToList())
            {
                foreach (var component in child.GetAllChildren())
                {
                    try
                    {
                        if (configurations.FirstOrDefault(v => v.Metadata.Name == component.ActiveConfiguration?.Metadata.Name) == null && component.Document.Type != DocumentType.Folder)
                        {
                            configurations.Add(component.ActiveConfiguration);
                        }
                    } catch(Exception ex)
                    {
                        Logger.Error("Exception in GetAllactiveChildConfigurationsUniqe. Component Name: " + component?.Name + " Config Name: " + component?.ActiveConfiguration?.Metadata?.Name + " \nMessage: " + ex.Message + " StackTrace: " + ex.StackTrace);
                    }
                }
            }

            return configurations;
        }

        /// <summary>
        /// Yields each node's Document in pre-order, with repeats.
        /// </summary>
        public IEnumerable<IDocument> GetAllDocuments()
        {
            yield return Document;

            foreach (var child in Children.ToList())
            {
                foreach (var c in child.GetAllChildren())
                {
                    yield return c.Document;
                }
            }
        }

        /// <summary>
        /// The same path-based filtering as GetAllChildrenUnique, returning documents instead of
        /// components.
        /// </summary>
        public IEnumerable<IDocument> GetAllDocumentsUnique()
        {
            var documents = new List<IDocument>();
            documents.Add(Document);

            foreach (var child in Children.ToList())
            {
                foreach (var component in child.GetAllChildren())
                {
                    if (documents.FirstOrDefault(v => v.LocalPath == component.Document.LocalPath) == null && component.Document.Type != DocumentType.Folder)
                    {
                        documents.Add(component.Document);
                    }
                }
            }

            return documents;
        }


        /// <summary>
        /// Recurses through GetAllSelectedComponentsUnique and filters its results again by path,
        /// so each checked non-folder document appears once.
        /// </summary>
        public IEnumerable<IDocument> GetAllSelectedDocumentsUnique()
        {
            var documents = new List<IDocument>();
            if (this.AssemblyRowData.IsChecked && this.Document.Type != DocumentType.Folder)
            {
                documents.Add(this.Document);
                yield return this.Document;
            }

            foreach (var child in Children.ToList())
            {
                foreach (var component in child.GetAllSelectedComponentsUnique())
                {
                    if (component.AssemblyRowData.IsChecked && documents.FindIndex(v => v.LocalPath == component.Document.LocalPath) == -1 && component.Document.Type != DocumentType.Folder)
                    {
                        documents.Add(component.Document);
                        yield return component.Document;
                    }
                }
            }

        }

        /// <summary>
        /// Direct children as a flat list: IComponentContainer nodes are replaced by their own
        /// contents, recursively, and leaf items whose metadata ID is null are dropped.
        /// </summary>
        public IEnumerable<IComponent> FirstLevelChildren
        {
            get
            {
                return GatherFirstLevelChildren(this);
            }
        }
        /// <summary>
        /// Container nodes are never added themselves, only what they hold.
        /// </summary>
        private IEnumerable<IComponent> GatherFirstLevelChildren(IComponent container)
        {
            List<IComponent> firstLevelChildren = new List<IComponent>();
            foreach (IComponent item in container.Children.ToList())
            {
                IComponentContainer subAssemblyHolder = item as IComponentContainer;
                if (subAssemblyHolder != null)
                {
                    firstLevelChildren.AddRange(GatherFirstLevelChildren(subAssemblyHolder as IComponent));
                }
                else if (item.ActiveConfiguration.Metadata.ID != null)
                {
                    firstLevelChildren.Add(item);
                }
            }
            return firstLevelChildren;
        }

        public IEnumerable<IComponent> AllFirstLevelChildren
        {
            get
            {
                return GatherAllFirstLevelChildren(this);
            }
        }
        /// <summary>
        /// Flattens containers the same way but keeps leaf items whatever their metadata ID.
        /// </summary>
        private IEnumerable<IComponent> GatherAllFirstLevelChildren(IComponent container)
        {
            List<IComponent> firstLevelChildren = new List<IComponent>();
            foreach (IComponent item in container.Children.ToList())
            {
                IComponentContainer subAssemblyHolder = item as IComponentContainer;
                if (subAssemblyHolder != null)
                {
                    firstLevelChildren.AddRange(GatherAllFirstLevelChildren(subAssemblyHolder as IComponent));
                }
                else
                {
                    firstLevelChildren.Add(item);
                }
            }
            return firstLevelChildren;
        }
        public virtual void AddChild(IComponent child)
        {
            Children.Add(child);
        }

        public void InsertChild(int position, IComponent child)
        {
            Children.Insert(position, child);
        }

        public void RemoveChild(int position)
        {
            Children.RemoveAt(position);
        }

        public void RemoveChild(IComponent child)
        {
            Children.Remove(child);
        }

        public abstract void AttachEventHandlers();

        public abstract void DetachEventHandlers();

        /// <summary>
        /// While ComponentRepo.ClosingAllFiles is set, the repository's configuration list is
        /// cleared in one step instead of this node being unlinked from its parent and
        /// configuration. In both cases the repository is then told of the removal and event
        /// handlers are detached.
        /// </summary>
        public virtual void Close()
        {
            if (ComponentRepo.ClosingAllFiles)
            {
                ComponentRepo.Configurations.Clear();
            }
            else
            {
                Parent?.RemoveChild(this);
                if (ActiveConfiguration != null)
                {
                    // Count is read before this component is removed below, so 1 means it is the
                    // configuration's only user.
                    if (ActiveConfiguration.Components.Count == 1)
                    {
                        ComponentRepo.Configurations.Remove(ActiveConfiguration);
                    }
                    ActiveConfiguration.Components.Remove(this);
                }
            }
            

            ComponentRepo.HandleComponentRemoved(this);
            DetachEventHandlers();
            this.Logger.Info($"{this.Name} Closed");
        }
        /// <summary>
        /// Collapses and hides every descendant row; the recursion only enters rows that are
        /// currently expanded.
        /// </summary>
        public void HideAllChildren()
        {
            foreach (IComponent c in Children.ToList())
            {
                if (c.AssemblyRowData.IsExpanded)
                {
                    c.HideAllChildren();
                }
                c.AssemblyRowData.IsExpanded = false;
                c.AssemblyRowData.IsVisible = false;
            }
        }

        private DelegateCommand<IComponent> _expandCommand;

        /// <summary>
        /// Created on first access and then reused; it can always execute.
        /// </summary>
        public DelegateCommand<IComponent> ExpandCommand => _expandCommand ?? (_expandCommand = new DelegateCommand<IComponent>(ExecuteExpandCommand, (arg) => true));

        /// <summary>
        /// Acts on the row's current IsExpanded value: an expanded row shows its direct children
        /// and starts an up-to-date check on them, and a collapsed row hides all its descendants.
        /// </summary>
        private void ExecuteExpandCommand(IComponent component)
        {
            if (component.AssemblyRowData.IsExpanded == true)
            {
                var children = component.Children;
                foreach (var child in children.Reverse())
                {
                    child.AssemblyRowData.IsVisible = true;
                }

                CheckChildrenAreUpToDate(children);
            }
            else
            {
                component.HideAllChildren();
            }
        }

        public Task TaskCheckChildrenAreUpToDate { get; set; }
        /// <summary>
        /// Cancels any check still running, then replaces the repository's shared token source
        /// before starting a new one. Null configurations are dropped, and no task starts when none
        /// remain. Otherwise the check runs on the thread pool and shows the out-of-date list when
        /// Item1 is non-empty.
        /// </summary>
        public void CheckChildrenAreUpToDate(IEnumerable<IComponent> children)
        {
            StopCheckingIfComponentRepoIsUpToDate();
            ComponentRepo.CancellationTokenSourceCheckComponentRepo = new CancellationTokenSource();
            var configs = children.Select(x => x.ActiveConfiguration).ToList();
            configs.RemoveAll(item => item == null);
            if (configs.Count > 0)
            {
                this.TaskCheckChildrenAreUpToDate = Task.Run(async () =>
                {

                    var results = await ComponentRepo.CheckTheseComponentsUpToDate(configs);
                    if (results != null && results.Item1.Count > 0)
                    {
                        ComponentRepo.ShowOutOfDateComponents(results.Item1);
                    }

                }, ComponentRepo.CancellationTokenSourceCheckComponentRepo.Token);
            }
        }

        /// <summary>
        /// Cancels the shared token source unless this component's last task is known to have
        /// completed or been cancelled; with no task recorded, both tests pass and Cancel is
        /// called. Exceptions from Cancel, such as on a disposed source, are logged rather than
        /// rethrown.
        /// </summary>
        public void StopCheckingIfComponentRepoIsUpToDate()
        {
            try
            {
                if (ComponentRepo.CancellationTokenSourceCheckComponentRepo != null)
                {
                    if (TaskCheckChildrenAreUpToDate?.IsCompleted != true)
                    {
                        if (TaskCheckChildrenAreUpToDate?.IsCanceled != true)
                        {
                            ComponentRepo.CancellationTokenSourceCheckComponentRepo?.Cancel();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Logger.Error("Exception canceling CheckChildrenAreUpToDate: " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }
    }
}
