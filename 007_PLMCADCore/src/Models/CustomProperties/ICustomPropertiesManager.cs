    namespace PLM_CAD.Core.Models.CustomProperties
    {
        using PLM_CAD.Core.Models.Settings;

        /// <summary>
        /// Interface for CustomPropertiesManager class.
        /// </summary>
        public interface ICustomPropertiesManager
        {
            /// <summary>
            /// Gets _companySettings.
            /// </summary>
            ICompanySettings _companySettings { get; }

            /// <summary>
            /// Resolves the field to a CustomPropertyField enum from the given field name.
            /// </summary>
            /// <param name="propertyName">The field to resolve.</param>
            /// <returns>The resolved CustomPropertyField.</returns>
            CustomPropertyField? ResolvePropertyField(string propertyName);

            /// <summary>
            /// Gets the resolved property name string from the given field.
            /// </summary>
            /// <param name="field">Field to resolve</param>
            /// <returns>Property name</returns>
            string GetResolvedPropertyName(CustomPropertyField field);
        }
    }
