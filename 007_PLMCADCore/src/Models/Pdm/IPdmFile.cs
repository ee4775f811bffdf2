    namespace PLM_CAD.Core.Models.Pdm
    {
        using GraphQLCodeGen.Types;
        using PLM_CAD.Core.Models.User;

        /// <summary>
        /// Interface for IPdmFile.
        /// </summary>
        public interface IPdmFile
        {
            /// <summary>
            /// Gets the previous PDM state of the file.
            /// </summary>
            string State { get; }

            /// <summary>
            /// Gets the absolute path to the file.
            /// Includes the vault path to the file.
            /// C:\cynoviaPDM_DataCard\CynoviaPLM\XD300_BACKUP_PDM\Test\Assembly.SLDASM.
            /// </summary>
            string AbsolutePath { get; }

            /// <summary>
            /// Gets the relative path to the vault file.
            /// Removes the vault path from the FilePath, so it opens to the vault folder.
            /// \Test\Assembly.SLDASM.
            /// </summary>
            string RelativePath { get; }

            /// <summary>
            /// Gets base path to the PDM files.
            /// C:\cynoviaPDM_DataCard\CynoviaPLM\XD300_PDM\.
            /// </summary>
            string VaultBasePath { get; }

            /// <summary>
            /// Gets a value indicating whether the file is read only.
            /// </summary>
            bool IsFileReadOnly { get; }

            /// <summary>
            /// Gets or sets a value indicating whether the file is a PDM file.
            /// </summary>
            bool IsPdmFile { get; set; }
        
            /// <summary>
            /// Sets the pdm state.
            /// </summary>
            /// <param name="actionKey">The action key.</param>
            void SetState(string actionKey);

            /// <summary>
            /// Refreshes vault state from a PDM component returned by the server.
            /// </summary>
            void Update(PdmComponent component, Models.User.IUser user);
            /// <summary>
            /// Refreshes vault state from a lock owner name instead of a component.
            /// </summary>
            void Update(string lockOwner, Models.User.IUser user);

            /// <summary>
            /// Current vault state of the file.
            /// </summary>
            ComponentPdmState PdmState { get; set; }

            /// <summary>
            /// Actor who has the file checked out.
            /// </summary>
            PdmActor PdmCheckedOutActor { get; set; }

            /// <summary>
            /// Whether the user is a vault administrator.
            /// </summary>
            bool IsPdmAdmin { get; set; }

            /// <summary>
            /// Determine whether the document is part of a Pdm vault.
            /// </summary>
            void UpdateIsPdmFile();
        }
    }
