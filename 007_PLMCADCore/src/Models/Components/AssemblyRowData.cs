/*
 * Holds one tree row's display state (expanded, visible, selected, checked, highlighted) for
 * either a component or a configuration. It turns changes into Prism events through the owner's
 * event aggregator. The owner that is set decides which events go out: with a non-null
 * OwningComponent the component events fire, and otherwise configuration events fire carrying
 * OwningConfiguration. Showing or hiding a component row also adds it to or removes it from the
 * repository's FlatComponents list. Checking a component row is mirrored to its active
 * configuration's row and can cascade to its children.
 */
using PLM_CAD.Core.Events;
using Prism.Mvvm;
using System.Linq;

namespace PLM_CAD.Core.Models.Components
{
    public class AssemblyRowData : BindableBase, IAssemblyRowData
    {
        /// <summary>
        /// Backing fields for the bindable properties; SetProperty raises PropertyChanged only when
        /// one of them actually changes.
        /// </summary>
        private bool isExpanded;
        private bool expanderVisible;
        private bool isActive;
        private bool visible;
        private bool selected;
        private bool isChecked;
        private bool highlighted;

        /// <summary>
        /// Set only by the component constructor; it stays null for configuration rows, and every
        /// setter branches on that.
        /// </summary>
        public IComponent OwningComponent
        {
            get; set;
        }

        public Prism.Events.IEventAggregator EventAggregator
        {
            get;
        }

        /// <summary>
        /// Set only by the configuration constructor, so it is null on component rows.
        /// </summary>
        public IConfiguration OwningConfiguration
        {
            get;
            set;
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                SetProperty(ref isExpanded, value);
            }
        }

        public bool ExpanderVisible
        {
            get
            {
                return expanderVisible;
            }
            set
            {
                SetProperty(ref expanderVisible, value);
            }
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                SetProperty(ref isActive, value);
            }
        }

        public bool IsVisible
        {
            get
            {
                return visible;
            }
            set
            {
                // Invoke blocks the caller until HandleIsVisible has run on the UI thread at
                // DataBind priority, so the change to FlatComponents never happens off the
                // dispatcher thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    HandleIsVisible(value);

                }, System.Windows.Threading.DispatcherPriority.DataBind);
            }
        }

        /// <summary>
        /// Keeps FlatComponents in step with visibility before storing the new value; root
        /// components, which have no Parent, are never inserted here.
        /// </summary>
        public void HandleIsVisible(bool value)
        {
            if (OwningComponent != null)
            {
                if (value)
                {
                    // Add to Flat Generator if needed
                    if (OwningComponent.Parent != null && !OwningComponent.ComponentRepo.FlatComponents.Contains(OwningComponent))
                    {
                        // The row goes directly below its parent: with the parent at index 4, the
                        // component is inserted at index 5.
                        var index = OwningComponent.ComponentRepo.FlatComponents.IndexOf(OwningComponent.Parent);
                        OwningComponent.ComponentRepo.FlatComponents.Insert(index + 1, OwningComponent);
                    }
                }
                else
                {
                    // Remove from Flat Generator if needed
                    OwningComponent.ComponentRepo.FlatComponents.Remove(OwningComponent);
                }
            }

            // The property name is passed explicitly because SetProperty would otherwise take the
            // caller's name, HandleIsVisible, and bindings to IsVisible would not refresh.
            SetProperty(ref visible, value, "IsVisible");
        }

        public bool IsSelected
        {
            get
            {
                return selected;
            }
            set
            {
                // The event below is published on every assignment, even when SetProperty found
                // the value unchanged.
                SetProperty(ref selected, value);

                if (OwningComponent != null)
                {
                    if (value)
                    {
                        EventAggregator.GetEvent<ComponentSelectedEvent>().Publish(OwningComponent);
                    }
                    else
                    {
                        EventAggregator.GetEvent<ComponentDeselectedEvent>().Publish(OwningComponent);
                    }
                }
                else
                {
                    if (value)
                    {
                        EventAggregator.GetEvent<ConfigurationSelectedEvent>().Publish(OwningConfiguration);
                    }
                    else
                    {
                        EventAggregator.GetEvent<ConfigurationDeselectedEvent>().Publish(OwningConfiguration);
                    }
                }
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Highlighting follows the requested check state before any of the cascade logic
                // runs.
                IsHighlighted = value;
                if (OwningComponent != null &&
                    OwningComponent.ActiveConfiguration != null)
                {
                    // Mirrors the new state onto the active configuration's row, both here and
                    // again after the cascade.
                    OwningComponent.ActiveConfiguration.AssemblyRowData.IsChecked = value;
                    // The cascade runs only when a checked row with children is being unchecked;
                    // every other case falls through to a plain set-and-publish.
                    if (isChecked && OwningComponent.Children.Count > 0 && !value)
                    {
                        var existing = OwningComponent.Children.Where(x => x.AssemblyRowData.IsChecked).ToList();
                        // Example: with 3 children of which 3 are checked, all children are
                        // unchecked; with only 2 checked, the children are checked instead and
                        // this row's own field is left true.
                        if (OwningComponent.Children.Count == existing.Count())
                        {
                            foreach (var item in OwningComponent.Children)
                            {
                                // Turn off children if all were checked
                                item.AssemblyRowData.IsChecked = false;
                                item.UncheckAllChildren();
                                // This sits inside the child loop, so ComponentUncheckedEvent is
                                // published once per child, not once per row.
                                SetProperty(ref isChecked, value);

                                if (value)
                                {
                                    EventAggregator.GetEvent<ComponentCheckedEvent>().Publish(OwningComponent);
                                }
                                else
                                {
                                    EventAggregator.GetEvent<ComponentUncheckedEvent>().Publish(OwningComponent);
                                }
                            }
                        }
                        else
                        {
                            // Turn on children
                            foreach (var item in OwningComponent.Children)
                            {
                                // Only children that are still unchecked are touched, so ones
                                // already checked do not re-run their own setter.
                                if (!item.AssemblyRowData.IsChecked)
                                {
                                    item.AssemblyRowData.IsChecked = true;
                                    item.CheckAllChildren();
                                }
                            }
                        }
                    }
                    else
                    {
                        SetProperty(ref isChecked, value);

                        if (value)
                        {
                            EventAggregator.GetEvent<ComponentCheckedEvent>().Publish(OwningComponent);
                        }
                        else
                        {
                            EventAggregator.GetEvent<ComponentUncheckedEvent>().Publish(OwningComponent);
                        }
                    }

                    OwningComponent.ActiveConfiguration.AssemblyRowData.IsChecked = value;
                }
                else
                {
                    // Configuration rows have no children to cascade to, so they only store the
                    // value and publish.
                    SetProperty(ref isChecked, value);

                    // Is config
                    if (value)
                    {
                        EventAggregator.GetEvent<ConfigurationCheckedEvent>().Publish(OwningConfiguration);
                    }
                    else
                    {
                        EventAggregator.GetEvent<ConfigurationUncheckedEvent>().Publish(OwningConfiguration);
                    }
                }
            }
        }

        public bool IsHighlighted
        {
            get
            {
                return highlighted;
            }
            set
            {
                SetProperty(ref highlighted, value);
            }
        }

        /// <summary>
        /// The aggregator comes from the component, so a null component throws here.
        /// </summary>
        public AssemblyRowData(IComponent owningComponent)
        {
            OwningComponent = owningComponent;
            EventAggregator = owningComponent.EventAggregator;
        }

        /// <summary>
        /// Configuration rows reach the aggregator through the configuration's Document.
        /// </summary>
        public AssemblyRowData(IConfiguration owningConfig)
        {
            this.EventAggregator = owningConfig.Document.EventAggregator;
            this.OwningConfiguration = owningConfig;
        }
    }
}
