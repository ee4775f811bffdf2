    namespace PLM_CAD.Core.Models.Components
    {
        using System;
        using System.Collections.Generic;
        using System.Collections.ObjectModel;
        using Cynovia.APIGateway;
        using Cynovia.GraphQl.Client;
        using Prism.Events;
        using PLM_CAD.Core.Models.Pdm;
        using PLM_CAD.Core.Repositories;

        /// <summary>
        /// General IDocument interface.
        /// IComponent is the base interface that all instances: Part, Assembly (Document), inherit from.
        /// </summary>
        public interface IDocument
        {
            /// <summary>
            /// Gets the active configuration.
            /// </summary>
            IConfiguration ActiveConfiguration { get; }

            /// <summary>
            /// Gets component instances.
            /// </summary>
            ObservableCollection<IComponent> ComponentInstances { get; }

            /// <summary>
            /// Gets the component repo which is used to do the 'backend'
            /// database actions.
            /// </summary>
            IComponentRepo ComponentRepo { get; }

            /// <summary>
            /// Gets configurations.
            /// </summary>
            List<IConfiguration> Configurations { get; }

            /// <summary>
            /// Gets configuration count.
            /// </summary>
            int ConfigurationCount { get; }

            /// <summary>
            /// Loads the document's configurations; returns whether that succeeded.
            /// </summary>
            bool GetAllConfigurations();

            /// <summary>
            /// Gateway API client.
            /// </summary>
            IGatewayClient GatewayClient { get; }

            /// <summary>
            /// GraphQL client.
            /// </summary>
            ICynoviaGraphQlClient GraphQlClient { get; }

            /// <summary>
            /// Gets or sets a value indicating whether IsComponentLightWeight.
            /// </summary>
            bool IsComponentLightWeight { get; set; }

            /// <summary>
            /// Gets or sets local path.
            /// </summary>
            string LocalPath { get; set; }

            /// <summary>
            /// Gets EventAggregator.
            /// </summary>
            IEventAggregator EventAggregator { get; }

            /// <summary>
            /// Vault manager for this document.
            /// </summary>
            IPdmManager PdmManager { get; }

            /// <summary>
            /// Vault file state of this document.
            /// </summary>
            IPdmFile PdmFile { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether SuppressionState.
            /// </summary>
            bool SuppressionState { get; set; }

            /// <summary>
            /// Gets or sets document type.
            /// </summary>
            DocumentType Type { get; set; }

            /// <summary>
            /// File name with its extension removed.
            /// </summary>
            string FileNameWithoutExtension { get; }

            /// <summary>
            /// Updates the suppression state.
            /// </summary>
            void UpdateSuppressionState();

            /// <summary>
            /// Sets the lightweight status to the given value.
            /// </summary>
            void UpdateLightWeightStatus(bool newStatus);

            /// <summary>
            /// Sets local file as read-only.
            /// </summary>
            void SetFileToReadOnly();

            /// <summary>
            /// Remove read-only attribute from file.
            /// </summary>
            void RemoveReadOnly();

            /// <summary>
            /// Saves a copy to newPath; returns whether it succeeded.
            /// </summary>
            bool SaveAsLocal(string newPath);

            /// <summary>
            /// Saves the document; returns whether it succeeded.
            /// </summary>
            bool Save();
        }
    }
