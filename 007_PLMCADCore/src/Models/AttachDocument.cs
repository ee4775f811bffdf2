/*
 * Groups a file reference with its Specs and a component string.
 */
namespace PLM_CAD.Core.Models
{
    public class AttachDocument
    {
        public string file { get; set; }
        public Specs specs { get; set; }
        public string component { get; set; }
    }
}
