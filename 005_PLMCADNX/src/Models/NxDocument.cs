/*
 * Wraps one NX part as a core document. The path and type are fixed when it is built, its
 * configurations come from the part's active parameter table, and save, save-as and the read-only
 * flag go straight to the NX part. GetActiveConfiguration makes the active configuration once and
 * records each component that shows the file. GetAllConfigurations later adds the remaining table
 * rows by name. NxBasePart can be swapped for a newly opened part while LocalPath stays, which is
 * how NxComponent.PartOpened keeps these documents current.
 */
using NXOpen;
using PLM_CAD.Core.Models.Components;
using PLM_CAD.Core.Models.CynoviaPdm;
using PLM_CAD_NX.Extensions;
using PLM_CAD_NX.Models.Component;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Unity;

namespace PLM_CAD_NX.Models
{
    /// <summary>
    /// An NX part file, shared by every tree node that shows it. Its configurations are the rows of
    /// the part's parameter table; a part without one has a single configuration.
    /// </summary>
    public class NxDocument : Document
    {
        public NxDocument(Part nxBasePart, DocumentType type, IUnityContainer container) : base(container)
        {
            NxBasePart = nxBasePart;
            LocalPath = nxBasePart.FullPath;
            Type = type;
            Configurations = new List<IConfiguration>();
            // The vault file exists only for a Cynovia-owned PDM. Otherwise PdmFile is not set
            // here, which is why SaveNewNumber checks it for null.
            if (CompanySettings.IsCynoviaOwnedPdm)
            {
                PdmFile = new CynoviaPdmFile(this, PdmManager);
            }
        }

        public Part NxBasePart { get; set; }

        public override IConfiguration ActiveConfiguration { get; protected set; }

        public override List<IConfiguration> Configurations { get; }

        public override string LocalPath { get; set; }

        public override string FileNameWithoutExtension => Path.GetFileNameWithoutExtension(LocalPath);

        /// <summary>
        /// With no parameter table the active table is null and the count falls back to 1; a table
        /// reporting three configurations gives 3.
        /// </summary>
        public override int ConfigurationCount => NxBasePart.ParameterTables.ToArray().GetActiveParameterTable()?.GetNumberOfConfigurations() ?? 1;

        /// <summary>
        /// The active configuration, made by the first component that shows this file; the other
        /// components over the file share it.
        /// </summary>
        public IConfiguration GetActiveConfiguration(IComponent component)
        {
            // Only the first caller builds the configuration and passes its component to the
            // constructor. Later callers are added to its Components once each, while
            // ComponentInstances gets the component on every call.
            if (ActiveConfiguration == null)
            {
                ActiveConfiguration = new NxConfiguration(Container, this, component);
                Configurations.Add(ActiveConfiguration);
            }
            else if (!ActiveConfiguration.Components.Contains(component))
            {
                ActiveConfiguration.Components.Add(component);
            }
            ComponentInstances.Add(component);
            return ActiveConfiguration;
        }

        /// <summary>
        /// Adds a configuration for each row of the parameter table not loaded yet.
        /// </summary>
        public override bool GetAllConfigurations()
        {
            string[] names = null;
            // Without a table, names stays null and the loop runs over an empty array, so a
            // tableless part adds nothing and still returns true.
            NxBasePart.ParameterTables.ToArray().GetActiveParameterTable()?.GetConfigurations(out names);
            foreach (var name in names ?? new string[0])
            {
                // A row already present under the same metadata name is skipped, so repeated calls
                // add nothing new; the rows added here belong to no tree node.
                if (!Configurations.Any(c => c.Metadata.Name == name))
                {
                    Configurations.Add(new NxConfiguration(Container, this, null, name));
                }
            }
            return true;
        }

        public override bool Save()
        {
            try
            {
                // Saves this part alone, not its components, and keeps it open. An NX failure is
                // logged and reported as false.
                NxBasePart.Save(BasePart.SaveComponents.False, BasePart.CloseAfterSave.False);
                return true;
            }
            catch (NXException ex)
            {
                Logger.Error($"Exception trying to save {LocalPath} Message: {ex.Message}");
                return false;
            }
        }

        public override bool SaveAsLocal(string newPath)
        {
            try
            {
                NxBasePart.SaveAs(newPath);
                // The path changes only after SaveAs succeeds, so on failure the old path stays
                // and is the one logged.
                LocalPath = newPath;
                return true;
            }
            catch (NXException ex)
            {
                Logger.Error($"Exception trying to save {LocalPath} as {newPath} Message: {ex.Message}");
                return false;
            }
        }

        public override void SetFileToReadOnly()
        {
            NxBasePart.IsReadOnly = true;
        }

        public override void RemoveReadOnly()
        {
            NxBasePart.IsReadOnly = false;
        }
    }
}
