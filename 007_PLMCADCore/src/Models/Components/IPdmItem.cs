    /*
     * Exposes a component's PDM check-out state, who holds the check-out, and an admin flag.
     */
    namespace PLM_CAD.Core.Models.Components
    {
        using PLM_CAD.Core.Models.Pdm;

        public interface IPdmItem
        {
            ComponentPdmState PdmState { get; set; }

            string PdmCheckedOutPerson { get; set; }

            bool IsPdmAdmin { get; set; }
        }
    }
