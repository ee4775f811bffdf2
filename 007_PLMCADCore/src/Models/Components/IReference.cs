    /*
     * Read-only view of a referenced item's name, lowercase id, document type and revision, all
     * strings.
     */
    namespace PLM_CAD.Core.Models.Components
    {
        /// <summary>
        /// IReference.
        /// </summary>
        public interface IReference
        {
            string Name { get; }

            string id { get; }

            string DocType { get; }

            string Rev { get; }
        }
    }
