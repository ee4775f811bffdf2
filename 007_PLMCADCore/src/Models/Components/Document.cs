/*
 * Abstract base for a CAD document model whose configurations, local path, file name and save
 * behaviour are supplied by derived classes. Services are resolved from the Unity container each
 * time their property is read and are not cached, so the container given to the constructor must
 * have them registered before they are used. The lightweight flag, PDM file and suppression state
 * raise change notifications through SetProperty. State across ComponentInstances is pushed down
 * to them by UpdateLightWeightStatus and derived from them by UpdateSuppressionState.
 */
using Cynovia.APIGateway;
using Cynovia.GraphQl.Client;
using Cynovia.MixPanel.Client;
using Cynovia.PlmApi.Client;
using NLog;
using PLM_CAD.Core.Models.CustomProperties;
using PLM_CAD.Core.Models.Pdm;
using PLM_CAD.Core.Models.Settings;
using PLM_CAD.Core.Models.User;
using PLM_CAD.Core.Repositories;
using Prism.Events;
using Prism.Mvvm;
using RestSharp;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;

namespace PLM_CAD.Core.Models.Components
{
	public abstract class Document : BindableBase, IDocument
	{
		private bool disposedValue;
		private bool isComponentLightWeight;
		private IPdmFile pdmFile;
		private bool suppressionState;

		public abstract IConfiguration ActiveConfiguration { get; protected set; }

		public abstract List<IConfiguration> Configurations { get; }

		public abstract int ConfigurationCount { get; }

		public IEventAggregator EventAggregator => Container.Resolve<IEventAggregator>();

		public ObservableCollection<IComponent> ComponentInstances { get; }

		public IComponentRepo ComponentRepo => Container.Resolve<IComponentRepo>();
		public ICynoviaGraphQlClient GraphQlClient => Container.Resolve<ICynoviaGraphQlClient>();

		public IGatewayClient GatewayClient => Container.Resolve<IGatewayClient>();

		public IPlmApiClient PlmApiClient => Container.Resolve<IPlmApiClient>();

		public ILogger Logger { get; set; }

		public ICompanySettings CompanySettings => Container.Resolve<ICompanySettings>();

		public IApplicationSettings ApplicationSettings => Container.Resolve<IApplicationSettings>();

		public IPdmManager PdmManager => Container.Resolve<IPdmManager>();

		public IUser User => Container.Resolve<IUser>();

		public ICustomPropertiesManager CustomPropertiesManager => Container.Resolve<ICustomPropertiesManager>();

		public IUnityContainer Container { get; }

		public abstract string LocalPath { get; set; }

		/// <summary>
		/// True only when Configurations holds two or more entries, so it relies on the derived
		/// class returning a non-null list.
		/// </summary>
		public bool HasMultipleConfigurations => Configurations.Count > 1;

		public virtual bool IsComponentLightWeight { 
			
			get
			{ 
				return isComponentLightWeight; 
			}
			set
			{ 
				SetProperty(ref isComponentLightWeight, value); 
			} 
		}

		public bool IsDuplicateName { get; set; }

		public abstract string FileNameWithoutExtension { get; }

		public IPdmFile PdmFile
		{
			get
			{
				return pdmFile;
			}
			set
			{
				SetProperty(ref pdmFile, value);
			}
		}

		public bool SuppressionState
		{
			get
			{
				return suppressionState;
			}
			set
			{
				SetProperty(ref suppressionState, value);
			}
		}

		public virtual DocumentType Type { get; set; }

		public List<Category> ValidCategories
		{
			get
			{
				// The null check is on the full category list, but the parts or assemblies list is
				// what gets returned, so a loaded List is taken to mean both sublists are ready.
				if (CompanySettings.Categories.List is null)
				{
					Logger.Error($"Categories Have Not Initialized yet, throwing exception");
					throw new System.Exception("Categories Not Initialized Yet");
				}

				// Every type other than Assembly, including values not listed here, falls back to
				// the part categories.
				return Type switch
				{
					DocumentType.Part => CompanySettings.Categories.PartList,
					DocumentType.Assembly => CompanySettings.Categories.AssemblyList,
					_ => CompanySettings.Categories.PartList,
				};
			}
		}

		/// <summary>
		/// The container is kept so that every service property can resolve from it later.
		/// </summary>
		public Document(IUnityContainer container)
		{
			Container = container;

			ComponentInstances = new ObservableCollection<IComponent>();

			Logger = LogManager.GetCurrentClassLogger();
		}

		public abstract bool GetAllConfigurations();

		public void UpdateLightWeightStatus(bool newStatus)
		{
			foreach (var component in ComponentInstances)
			{
				// Only documents whose flag actually differs are changed, so the PDM refresh runs
				// just for those.
				if (component.Document.IsComponentLightWeight != newStatus)
				{
					component.Document.IsComponentLightWeight = newStatus;

					// Update PDM file
					if (CompanySettings.IsCynoviaOwnedPdm && component.Document.PdmFile != null)
					{
						component.Document.PdmFile.UpdateIsPdmFile();
					}
				}
			}
		}
		public void UpdateSuppressionState()
		{
			// The document counts as suppressed only when no instance is unsuppressed: instances
			// with states true and false give false, while an empty ComponentInstances gives true
			// because Any finds nothing.
			SuppressionState = !ComponentInstances.Where(c => c.SuppressionState == false)
											  .Any();
		}

		/// <summary>
		/// Derived classes implement the file operations; each bool result reports success to the
		/// caller.
		/// </summary>
		public abstract bool SaveAsLocal(string newPath);
		public abstract bool Save();
		public abstract void SetFileToReadOnly();
		public abstract void RemoveReadOnly();
	}
}
