    namespace PLM_CAD.Core.Models.Components
    {
        /// <summary>
        /// ISpecification.
        /// </summary>
        public interface ISpecification
        {
            /// <summary>
            /// Gets or sets name.
            /// </summary>
            string Name { get; set; }

            /// <summary>
            /// Gets or sets value.
            /// </summary>
            string Value { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether this is a required specification.
            /// </summary>
            bool IsRequired { get; set; }
        }
    }
